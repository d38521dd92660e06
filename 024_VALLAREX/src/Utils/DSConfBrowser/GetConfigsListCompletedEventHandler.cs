namespace VALLAREX.Utils.DSConfBrowser
{
    using System.CodeDom.Compiler;

    [GeneratedCode("System.Web.Services", "4.0.30319.17929")]
    public delegate void GetConfigsListCompletedEventHandler(object sender, GetConfigsListCompletedEventArgs e);
}
