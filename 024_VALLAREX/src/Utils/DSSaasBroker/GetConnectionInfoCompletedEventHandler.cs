namespace VALLAREX.Utils.DSSaasBroker
{
    using System.CodeDom.Compiler;

    [GeneratedCode("System.Web.Services", "4.0.30319.17929")]
    public delegate void GetConnectionInfoCompletedEventHandler(object sender, GetConnectionInfoCompletedEventArgs e);
}
