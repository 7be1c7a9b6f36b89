/// <summary>
/// Carries a key, a value and a prefix as settable strings and renders them as one string.
/// </summary>
public class PrefixedSetting
{

 private string key;

 private string value;

 private string prefix;

 public string Key
 {
  get
  {
   return this.key;
  }
  set
  {
   this.key = value;
  }
 }

 public string Value
 {
  get
  {
   return this.value;
  }
  set
  {
   this.value = value;
  }
 }

 public string Prefix
 {
  get
  {
   return this.prefix;
  }
  set
  {
   this.prefix = value;
  }
 }

 public PrefixedSetting(string key, string value, string prefix)
 {
  this.Key = key;
  this.Value = value;
  this.Prefix = prefix;
 }

 

 public override string ToString()
 {
  // Joins Prefix, Key and Value in that order, with looked-up separator strings between and after
  // them; string.Concat treats any unset array slot as empty.
  string[] array = new string[ConstantReader.fh(22)];
  array[0] = this.Prefix;
  array[1] = StringLookup.fd(36130);
  array[ConstantReader.fh(5)] = this.Key;
  array[ConstantReader.fh(4)] = StringLookup.fd(36191);
  array[ConstantReader.fh(12)] = this.Value;
  array[ConstantReader.fh(11)] = StringLookup.fd(36186);
  return string.Concat(array);
 }
}
