/*
 * Sets the Image property of named controls on a loaded layout from a packed byte-array parameter
 * list. ExecuteCommand decodes the layout id and three strings, then splits the control list and
 * the image list with the same separator characters and pairs them by position. Each image name is
 * either the null marker, which clears the image, or a file name that ResolveImagePath places
 * under the image directory and that is then loaded from disk. A failure on any pair is rethrown
 * with the image and control named, and the remaining pairs are not processed.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;

using VALLAREX.SIO.Client.Layout;
using VALLAREX.SIO.Client.Libraries.Utilities;


namespace VALLAREX.SIO.Client.Operation
{
    public class GestImage : Operation
    {
        #region members

        protected int _param;
        protected Array _parametri;
        protected string _separatore;
        protected string _layoutId;
        protected string _controlList;
        protected string _imageList;
        protected string _image;
        protected System.Drawing.Image _img;
        protected Control _control;
        protected PropertyInfo _pi;
        protected SispacXmlLayout _lyt;


        #endregion

        public GestImage()
        {
        }


        public override IOperationResult ExecuteCommand(IOperationMessage pMessage)
        {

            _param = 5;
            _parametri = (Array)pMessage.GetParameter("pParameter").Value;
            // Index 4 holds the layout id. Indices 5, 6 and 7 hold the separator, the control list
            // and the image list, read in that order by post-incrementing _param.
            _layoutId = Utils.BAToString((byte[])_parametri.GetValue(4));

            _separatore = Utils.BAToString((byte[])_parametri.GetValue(_param++));
            _controlList = Utils.BAToString((byte[])_parametri.GetValue(_param++));
            _imageList = Utils.BAToString((byte[])_parametri.GetValue(_param++));

            _control = null;
            _pi = null;

            _lyt = (SispacXmlLayout)SispacLayoutManager.GetLayout(_layoutId);

            // Every character of the separator acts as a delimiter. With ";" the lists "a;b" and
            // "x.png;<<NULL>>" give control a the file x.png and clear the image of control b.
            Char[] cSepara = _separatore.ToCharArray();
            String[] controls = _controlList.Split(cSepara);
            String[] images = _imageList.Split(cSepara);

            for (int i = 0; i < controls.Length; i++)
            {
                try
                {
                    _control = (Control)_lyt.ControlsHashtable[controls[i]];
                    if (_control == null)
                        throw new Exception("Impossibile trovate l'oggetto " + controls[i] + ". Possibile causa: formato " + _layoutId + " rovinato o non allineato\n");
                    // If there are fewer images than controls, this index throws, and the catch
                    // below wraps it like any other error.
                    _image = images[i];
                    // ToUpper makes the null-marker test case-insensitive.
                    if (_image.ToUpper().Equals("<<NULL>>"))
                    {
                        _img = null;
                        _pi = _control.GetType().GetProperty("Image");
                        _pi.SetValue(_control, _img, null);
                    }
                    else
                    {
                        _image = ResolveImagePath(SIOParameter.PathImg, _image);
                        _img = System.Drawing.Image.FromFile(_image);
                        _pi = _control.GetType().GetProperty("Image");
                        _pi.SetValue(_control, _img, null);
                    }
                }
                catch (Exception x)
                {
                    throw new Exception("Impossibile impostare l'immagine " + _image + " per l'oggetto " + controls[i], x);
                }

            }
            // Lets the message loop handle pending events so the new images can paint before the
            // call returns null.
            Application.DoEvents();
            return null;
        }

        private static string ResolveImagePath(string baseDir, string name)
        {
            // An empty or null base directory falls back to the current directory.
            string root = Path.GetFullPath(String.IsNullOrEmpty(baseDir) ? "." : baseDir);
            string full = Path.GetFullPath(Path.Combine(root, name));
            // Appending the separator stops a sibling such as C:\img2 from matching the root
            // C:\img. With root C:\img, "a.png" resolves to C:\img\a.png and passes, while
            // "..\x.png" becomes C:\x.png and is rejected.
            string prefix = root.EndsWith(Path.DirectorySeparatorChar.ToString()) ? root : root + Path.DirectorySeparatorChar;
            if (!full.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                throw new Exception("Percorso immagine " + name + " esterno alla cartella delle immagini");
            return full;
        }
    }
}
