/*
 * Captures the result grid as a bitmap, whole or not per a flag, then copies it to the clipboard
 * or saves it to a file the user picks. Four parameterless wrappers pass fixed flag pairs to
 * ExportGridImage and return true.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;

[ComVisible(false)]
public partial class ScreenCaptureExporter : Quad
{
    private bool SaveFullGridImage()
    {
        this.ExportGridImage(true, true);
        return true;
    }

    private bool SaveGridImage()
    {
        this.ExportGridImage(false, true);
        return true;
    }

    private bool CopyFullGridImage()
    {
        this.ExportGridImage(true, false);
        return true;
    }

    private bool CopyGridImage()
    {
        this.ExportGridImage(false, false);
        return true;
    }

    private void ExportGridImage(bool fullGrid, bool saveToFile)
    {
        // A null capture means no image was made, so the user is warned and nothing is copied or
        // saved.
        Bitmap bitmap = this.CaptureGridImage(fullGrid);
        if (bitmap == null)
        {
            MessageBox.Show("Failed to generate image of result grid." + Environment.NewLine + "Please make sure you at least have a few rows in your results.");
        }
        else if (!saveToFile)
        {
            Clipboard.SetImage(bitmap);
        }
        else
        {
            string str = this.AskForFileName();
            // An empty name means the dialog was cancelled, so nothing is written.
            if (!("" == str))
            {
                // Encoded as JPEG whatever extension the chosen name carries.
                bitmap.Save(str, ImageFormat.Jpeg);
            }
        }
    }

    private string AskForFileName()
    {
        string fileName;
        using (SaveFileDialog dialog = new SaveFileDialog())
        {
            dialog.Title = ResourceStringLoader.GetString(80993);
            dialog.RestoreDirectory = false;
            // Stays empty unless the user confirms with OK.
            fileName = "";
            dialog.Filter = ResourceStringLoader.GetString(80901);
            dialog.OverwritePrompt = true;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                fileName = dialog.FileName;
            }
        }
        return fileName;
    }
}
