/*
 * Dispatches each incoming message to the operation class whose name is the message name in this
 * namespace; e.g. a message named GestRow runs VALLAREX.SIO.Client.Operation.GestRow. Instances
 * are created by reflection on first use and kept in a static table keyed by full class name, so
 * one object, with its fields, serves every later call until Initialize clears the table. Both
 * overloads share that table; the second casts the instance to IOperationEx and also passes a
 * target control. Exceptions are not rethrown: they are wrapped with the message and stack trace,
 * handed to ExceptionDispatcher, and the call returns null.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using VALLAREX.ExceptionHandlers;
using VALLAREX.SIO.Client.Layout;
using VALLAREX.SIO.Client.Libraries.Utilities;
using VALLAREX.SIO.Client.Libraries.Windows.Forms;
using VALLAREX.SIO.Client.Operation;
using VALLAREX.SIO.Client.Render;

namespace VALLAREX.SIO.Client.Operation
{
    public class OperationManager
    {
        #region [Attributes]

        /// <summary>
        /// Oggetti istanziati
        /// </summary>
        protected static Hashtable _instancedClasses = new Hashtable();

        /// <summary>
        /// Scratch state for the first ExecuteCommand overload; it is overwritten on every call and
        /// kept in static fields.
        /// </summary>
        protected static Type _type;

        protected static Type _operationType;

        protected static IOperation _operationClass = null;

        protected static IOperationEx _operationClassEx = null;

        #endregion

        #region [Methods]

        /// <summary>
        /// Empties the instance table and the last-used operations, then initializes the layout
        /// manager factory and the render factory.
        /// </summary>
        public static void Initialize()
        {
            _instancedClasses = new Hashtable();
            _operationClass = null;
            _operationClassEx = null;
            //Inserisce gli stili dei controlli grafici nel Factory
            VALLAREX.SIO.Client.Layout.LayoutManagerFactory.Initialize();

            //Inserisce i renders dei controlli grafici nel Factory
            VALLAREX.SIO.Client.Render.RenderFactory.Initialize();
        }

        public static IOperationResult ExecuteCommand(IOperationMessage pMessage)
        {
            string className = pMessage.Name;
            _type = typeof(OperationManager);
            string currentNamespace = _type.Namespace;
            className = currentNamespace + "." + className;
            IOperationResult res = null;
            // Without an assembly name, Type.GetType searches only the calling assembly and
            // mscorlib; an unknown name yields null, and CreateInstance then throws inside the
            // try, where it is reported.
            _operationType = Type.GetType(className);
            try
            {
                // A cached instance keeps its field values between calls, so each operation has to
                // reset anything it reads before relying on it.
                if (_instancedClasses.Contains(className) == true)
                {
                    _operationClass = (IOperation)_instancedClasses[className];
                }
                else
                {
                    // A type that does not implement IOperation fails the cast here and is not
                    // added to the table.
                    _operationClass = (IOperation)Activator.CreateInstance(_operationType);
                    _instancedClasses.Add(className, _operationClass);
                }
                res = _operationClass.ExecuteCommand(pMessage);
            }
            catch (Exception ex)
            {
                try
                {
                    // Saves a screenshot of the primary screen as Error.jpg in the folder named by
                    // DIR_TEMP_CLI_GRAF; any failure, such as that variable being unset, is
                    // ignored so the error still reaches the dispatcher.
                    Rectangle wBounds = Screen.PrimaryScreen.Bounds;
                    Bitmap myImage = new Bitmap(wBounds.Width, Screen.PrimaryScreen.Bounds.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                    Graphics gfxScreenshot = Graphics.FromImage(myImage);
                    gfxScreenshot.CopyFromScreen(Screen.PrimaryScreen.Bounds.X, Screen.PrimaryScreen.Bounds.Y, 0, 0, Screen.PrimaryScreen.Bounds.Size, System.Drawing.CopyPixelOperation.SourceCopy);
                    string currentDir = Environment.GetEnvironmentVariable("DIR_TEMP_CLI_GRAF");
                    myImage.Save(System.IO.Path.Combine(currentDir, "Error.jpg"), System.Drawing.Imaging.ImageFormat.Jpeg);
                }
                catch { }

                // The text joins ex.Message and pMessage's string form directly, then a newline
                // and the stack trace.
                Exception messageEx = new Exception(ex.Message + pMessage + "\n" + ex.StackTrace);
                ExceptionDispatcher.Handle(messageEx);
            }
            return res;
        }

        /// <summary>
        /// Same name lookup and shared table as the other overload, but the instance must implement
        /// IOperationEx and no screenshot is taken on failure.
        /// </summary>
        public static IOperationResult ExecuteCommand(IOperationMessage pMessage, ISIOControl pTargetRendering)
        {
            string className = pMessage.Name;
            Type type = typeof(OperationManager);
            string currentNamespace = type.Namespace;
            className = currentNamespace + "." + className;
            IOperationResult res = null;
            Type operationType = Type.GetType(className);
            try
            {
                if (_instancedClasses.Contains(className) == true)
                {
                    // A class first created through the other overload is reused here; if it lacks
                    // IOperationEx the cast throws and the error is reported.
                    _operationClassEx = (IOperationEx)_instancedClasses[className];
                }
                else
                {
                    _operationClassEx = (IOperationEx)Activator.CreateInstance(operationType);
                    _instancedClasses.Add(className, _operationClassEx);
                }
                res = _operationClassEx.ExecuteCommand(pMessage, pTargetRendering);
            }
            catch (Exception ex)
            {
                Exception messageEx = new Exception(ex.Message + pMessage + "\n" + ex.StackTrace);
                ExceptionDispatcher.Handle(messageEx);
            }
            return res;
        }

        #endregion

    }

}
