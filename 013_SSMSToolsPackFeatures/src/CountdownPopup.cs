/*
 * Shows a borderless popup that counts down a millisecond total in whole seconds and closes itself
 * at zero or when skip is clicked. Showing the form starts a one-second timer, and mouse presses
 * on the panel and labels drag the window.
 */
using System.Windows.Forms;
using SSMSToolsPackFeatures.Properties;


public partial class CountdownPopup : Form
{
    private const int WM_NCLBUTTONDOWN = 0xA1;
    private const int HT_CAPTION = 0x2;

    private int   _countDown = 3000;
    private bool  _altF4;

    public CountdownPopup(int countDown) : this(countDown, false)
    {
        
    }

    public CountdownPopup(int countDown, bool altF4)
    {
        InitializeComponent();
        _altF4 = altF4;
        // countdown in milliseconds
        _countDown = countDown;
        // Integer division drops the remainder, so 2500 ms shows as 2.
        lblMessage.Text = string.Format("{0}{1}", Resources.SplashscreenCountdownText, (_countDown / 1000));
        BuildLayout();
        
    }

    protected override bool ShowWithoutActivation
    {
        get
        {
            // When altF4 is true, the popup appears without taking focus.
            return _altF4;
        }
    }

    private void BuildLayout()
    {
    }

    public void SetMessage(string message)
    {
        lblMessage.Text = message;
        // Width is label width plus 61, clamped to 390–600: a 200-pixel label gives 390.
        this.Width = System.Math.Max(System.Math.Min(lblMessage.Width + 61, 600), 390);
        this.Height = System.Math.Min(lblMessage.Top + lblMessage.Height + 22, 569);
    }


    private void pnlMain_OnMouseDown(object sender, MouseEventArgs e)
    {
        // If the left mouse button was clicked, drag the form. This allows users to drag the form as there is no title bar.
        if (e.Button == MouseButtons.Left)
        {
            Twosome.ReleaseCapture();
            // A caption hit makes the system drag the window as if by its title bar.
            Twosome.SendMessage(this.Handle, WM_NCLBUTTONDOWN, HT_CAPTION, 0);
        }
    }


    private void Timer_Tick(object sender, System.EventArgs e)
    {
        // From 3000 ms, ticks show 2, 1, then 0 and close.
        _countDown = _countDown - 1000;
        lblMessage.Text = string.Format("{0}{1}", Resources.SplashscreenCountdownText, (_countDown / 1000));
        if (_countDown <= 0)
            Close();
    }

    private void SplashScreenForm_Shown(object sender, System.EventArgs e)
    {
        Timer timer = new Timer() {Interval = 1000};
        timer.Tick += Timer_Tick;
        timer.Enabled = true;
        timer.Start();

    }

    protected override void Dispose(bool disposing)
    {
        if (disposing == true && components != null)
            components.Dispose();
        base.Dispose(disposing);
    }

    private void btnSkip_Click(object sender, System.EventArgs e)
    {
        Close();
    }
}
