using System.Collections.Generic;
using VALLAREX.Utils.Trace;
using VALLAREX.Cosmo.Interop.Plugins;

namespace VALLAREX.Cosmo.Interop.Plugins
{
    /// <summary>
    /// The numeric values, spaced by 10, give the order in which the stages run.
    /// </summary>
    public enum InitDataStage
    {
        /// <summary>
        /// Don't use this stage
        /// </summary>
        StageLEGACY_PASS1 = 0,
        /// <summary>
        /// Use this plugins to add the ITEM to BINWKS.MDB
        /// Note: BINWKS.MDB can then change if a PaC is restored from database and contains ITEMS. So implmenet
        /// a plugin to extend the BINWKS.MDB, plase DO NOT alter BINWKS.MDB by releaseing a setup that already contains 
        /// a modified BINWKS.MDB
        /// </summary>
        StagePLUGINS = 10,
        /// <summary>
        /// This is in theory useless, if a pac is restored from DB'
        /// </summary>
        StageLEGACY_PACFROMCOBOL = 20,
        /// <summary>
        /// Runs after the PaC synchronisation.
        /// </summary>
        StageLEGACY_AFTERPACSINC = 30,
        /// <summary>
        /// The plugin stage that follows the PaC synchronisation, for plugins that must see the
        /// synchronised data.
        /// </summary>
        StagePLUGINS_AFTERPACSINC = 40


    }


    /// <summary>
    /// Lets a plugin supply extra init data files for a given stage of data initialisation.
    /// </summary>
    public interface IInitDataFileProvider
    {
        /// <summary>
        /// Returns the external init data files to be applied on the given stage.
        /// </summary>
        /// <param name="Stage">The stage on which you wanna apply changes </param>
        /// <returns>The file names to be pincipated  on the stage</returns>
        IList<string> GetExternalInitdataFiles(InitDataStage Stage);
    }
}
