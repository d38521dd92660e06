// Stand-in for the setup host (the Windows Installer, or the framework's InstallUtil.exe) that runs the
// custom actions of an installer assembly. Mono's own installutil gives the installers no InstallContext
// (so no "assemblypath") and calls Install on uninstall, and Mono's Installer base methods are empty, so
// this host runs each phase itself, in the framework's order: OnBeforeInstall, Install, OnAfterInstall of
// every [RunInstaller(true)] class, then Commit; on an exception Rollback instead. /u runs OnBeforeUninstall,
// Uninstall, OnAfterUninstall.
// Usage: mono InstallUtil.exe [/u] <assembly>   exit code 0 done, 1 failed (an install is rolled back).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration.Install;
using System.IO;
using System.Reflection;

static class InstallUtil
{
    static int Main(string[] args)
    {
        bool uninstall = args.Length > 1 && (args[0] == "/u" || args[0] == "/uninstall");
        string path = Path.GetFullPath(args[args.Length - 1]);
        List<Installer> installers = new List<Installer>();
        foreach (Type type in Assembly.LoadFrom(path).GetTypes())
        {
            RunInstallerAttribute run = (RunInstallerAttribute)Attribute.GetCustomAttribute(type, typeof(RunInstallerAttribute));
            if (typeof(Installer).IsAssignableFrom(type) && !type.IsAbstract && run != null && run.RunInstaller)
            {
                Installer installer = (Installer)Activator.CreateInstance(type);
                installer.Context = new InstallContext();
                installer.Context.Parameters["assemblypath"] = path;
                installers.Add(installer);
            }
        }
        Hashtable state = new Hashtable();
        int started = 0;
        try
        {
            foreach (Installer installer in installers)
            {
                started++;
                Phase(installer, uninstall ? "OnBeforeUninstall" : "OnBeforeInstall", state);
                if (uninstall) installer.Uninstall(state); else installer.Install(state);
                Phase(installer, uninstall ? "OnAfterUninstall" : "OnAfterInstall", state);
            }
        }
        catch (Exception e)
        {
            Console.Error.WriteLine((uninstall ? "Uninstall" : "Install") + " failed: " + (e is TargetInvocationException ? e.InnerException : e).Message);
            for (int n = uninstall ? 0 : started; n > 0; n--)
            {
                Phase(installers[n - 1], "OnBeforeRollback", state);
                installers[n - 1].Rollback(state);
                Phase(installers[n - 1], "OnAfterRollback", state);
            }
            return 1;
        }
        foreach (Installer installer in uninstall ? new List<Installer>() : installers)
        {
            Phase(installer, "OnCommitting", state);
            installer.Commit(state);
            Phase(installer, "OnCommitted", state);
        }
        return 0;
    }

    // The phase events are protected members of Installer: called as the framework's Install does.
    static void Phase(Installer installer, string name, IDictionary state)
    {
        typeof(Installer).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(installer, new object[] { state });
    }
}
