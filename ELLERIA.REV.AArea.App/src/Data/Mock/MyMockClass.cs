/*
 * Builds fixed sample data for binding: two levels, and a project tree in which pr1 holds two
 * sheets and two plans of three areas each, while pr2 is empty. The constructor fills both
 * collections in place through the property getters, so any change notifications come from the
 * collections themselves rather than from the property setters.
 */
using System.Collections.ObjectModel;
using ELLERIA.REV.AArea.App.Data.Models;
using ELLERIA.REV.AArea.App.ViewModels;

namespace ELLERIA.REV.AArea.App.Data.Mock
{
    public class MyMockClass : BaseVM
    {
        #region Notify Properties

        public ObservableCollection<LevelModel> LevelsColl
        {
            get => _LevelsColl;
            set
            {
                // The setter notifies only when a different collection instance is assigned;
                // assigning the same instance again does nothing.
                if (_LevelsColl != value)
                {
                    _LevelsColl = value;
                    Notify(nameof(LevelsColl));
                }
            }
        }

        public ObservableCollection<AAreaProjectModel> AAreaProjColl
        {
            get => _AAreaProjColl;
            set
            {
                if (_AAreaProjColl != value)
                {
                    _AAreaProjColl = value;
                    Notify(nameof(AAreaProjColl));
                }
            }
        }

        #endregion Notify Properties

        #region Private Members

        /// <summary>
        /// These collections are created at declaration, so they exist before the constructor body
        /// adds items to them; the constructor never replaces them.
        /// </summary>
        private ObservableCollection<LevelModel> _LevelsColl = new ObservableCollection<LevelModel>();
        private ObservableCollection<AAreaProjectModel> _AAreaProjColl = new ObservableCollection<AAreaProjectModel>();

        #endregion Private Members

        #region Constructor

        public MyMockClass()
        {
            CommandsInitialization();
            InitLevels();
            InitBrowser();
        }

        private void InitBrowser()
        {
            AAreaProjectModel pr1 = new AAreaProjectModel { Name = "pr1" };
            pr1.AAreaSheetsColl.Add(new AAreaSheetModel { Name = "sh1" });
            pr1.AAreaSheetsColl.Add(new AAreaSheetModel { Name = "sh2" });
            AAreaPlanModel pl1 = new AAreaPlanModel { Name = "pl1" };
            pl1.AAreaAreasColl.Add(new AAreaAreaModel { Name = "nm1" });
            pl1.AAreaAreasColl.Add(new AAreaAreaModel { Name = "nm2" });
            pl1.AAreaAreasColl.Add(new AAreaAreaModel { Name = "nm3" });
            pr1.AAreaPlansColl.Add(pl1);
            AAreaPlanModel pl2 = new AAreaPlanModel { Name = "pl2" };
            // These areas reuse pl1's area names, but they are separate model instances.
            pl2.AAreaAreasColl.Add(new AAreaAreaModel { Name = "nm1" });
            pl2.AAreaAreasColl.Add(new AAreaAreaModel { Name = "nm2" });
            pl2.AAreaAreasColl.Add(new AAreaAreaModel { Name = "nm3" });
            pr1.AAreaPlansColl.Add(pl2);
            AAreaProjectModel pr2 = new AAreaProjectModel { Name = "pr2" };
            // pr2 is added with no sheets or plans, which gives the tree an empty project node.
            AAreaProjColl.Add(pr1);
            AAreaProjColl.Add(pr2);
        }

        private void InitLevels()
        {
            LevelModel l1 = new LevelModel
            { Name = "XXX100", ElevationProject = 0, ElevationShared = 35.95, };
            LevelModel l2 = new LevelModel
            { Name = "YYY100", ElevationProject = 3.05, ElevationShared = 38.00, };
            LevelsColl.Add(l1);
            LevelsColl.Add(l2);
        }

        #endregion Constructor

        #region Commands

        /// <summary>
        /// This method is empty, and the constructor calls it first, before either collection is
        /// filled.
        /// </summary>
        private void CommandsInitialization()
        {
        }

        #endregion Commands
    }
}
