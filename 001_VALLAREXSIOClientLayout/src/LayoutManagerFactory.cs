/*
 * Picks the layout manager for a layout identifier by its project name. The first request for each
 * known project creates a manager, and later requests reuse it. Initialize clears both cached
 * managers and initializes SispacLayoutManager.
 */
using System;

namespace VALLAREX.SIO.Client.Layout {
    public class LayoutManagerFactory {
        private static ILayoutManager _layoutManagerFormatiSispac;
        private static ILayoutManager _layoutManagerFormatiBarcHelp;

        /// <summary>
        /// After this call, the next GetLayoutManager call for each project builds a new manager.
        /// </summary>
        public static void Initialize() {
            _layoutManagerFormatiSispac = null;
            _layoutManagerFormatiBarcHelp = null;
            SispacLayoutManager.Initialize();
        }

        public static ILayoutManager GetLayoutManager(ILayoutIdentifier pLayoutId) {
            string project = pLayoutId.GetProject();
            string id = pLayoutId.GetId();

            // Project names must match exactly, case included, and the layout id plays no part in
            // the choice.
            if (project.Equals("SISPAC.Formati"))
            {
                if (_layoutManagerFormatiSispac == null) {
                    _layoutManagerFormatiSispac = new SispacLayoutManager();
                }
                return _layoutManagerFormatiSispac;
            }
            if (project.Equals("SISPAC.BarcHelp"))
            {
                if (_layoutManagerFormatiBarcHelp == null) {
                    _layoutManagerFormatiBarcHelp = new BarcHelpLayoutManager();
                }
                return _layoutManagerFormatiBarcHelp;
            }
            // Any other project name, such as one that differs only in case, ends here.
            throw new Exception("Layout Manager inesistente - Project name: " + project);
        }
        

    }
}
