/*
 * Declares an empty class with no members or behavior.
 */
using System.Windows.Forms;

public class PlaceholderType
{
}
