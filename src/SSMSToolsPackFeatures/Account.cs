/// <summary>
/// Holds an owner, email and balance that any caller can read, but only code in the same assembly
/// can create an Account or change its values.
/// </summary>
internal sealed class Account
{
    private string owner;
    private string email;
    private double balance;

    internal Account()
    {
    }

    public string GetOwner()
    {
        return owner;
    }

    internal void SetOwner(string value)
    {
        owner = value;
    }

    public string GetEmail()
    {
        return email;
    }

    internal void SetEmail(string value)
    {
        email = value;
    }

    public double GetBalance()
    {
        return balance;
    }

    internal void SetBalance(double value)
    {
        balance = value;
    }
}
