/*
 * Tracks the workspaces shown inside a HostVM. It keeps a collection with at most one instance per
 * workspace type, plus the active workspace and the one active before it. SetActive<T> reuses the
 * existing instance of T, or creates one whose Parent is the host. It records the previous
 * workspace and then sets the host's menu visibility from the new workspace's type.
 * SetPrevWorkSpace goes back one step. Only one previous entry is kept, so a second call stays
 * where it is.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;

namespace EVREDOR.COM.PL.ViewModels
{
    public class WorkSpaceManager : BaseVM
    {
        #region Properties

        private HostVM _Parent;

        public HostVM Parent
        {
            get { return _Parent; }
            set
            {
                if (_Parent != value)
                {
                    _Parent = value;
                    Notify("Parent");
                }
            }
        }

        private BaseWorkSpaceVM _ActiveWorkSpace;

        public BaseWorkSpaceVM ActiveWorkSpace
        {
            get { return _ActiveWorkSpace; }
            set
            {
                if (_ActiveWorkSpace != value)
                {
                    _ActiveWorkSpace = value;
                    Notify("ActiveWorkSpace");
                }
            }
        }

        private BaseWorkSpaceVM _PrevWorkSpace;

        public BaseWorkSpaceVM PrevWorkSpace
        {
            get { return _PrevWorkSpace; }
            set
            {
                if (_PrevWorkSpace != value)
                {
                    _PrevWorkSpace = value;
                    Notify("PrevWorkSpace");
                }
            }
        }

        private ObservableCollection<BaseWorkSpaceVM> _WorkSpaceColl = new ObservableCollection<BaseWorkSpaceVM>();

        public ObservableCollection<BaseWorkSpaceVM> WorkSpaceColl
        {
            get { return _WorkSpaceColl; }
            set
            {
                if (_WorkSpaceColl != value)
                {
                    _WorkSpaceColl = value;
                    Notify("WorkSpaceColl");
                }
            }
        }
        #endregion Properties

        public WorkSpaceManager (HostVM parentPanel)
        {
            Parent = parentPanel;
        }

        /// <summary>
        /// If PrevWorkSpace is not null, then set it to ActiveWorkSpace.
        /// </summary>
        public void SetPrevWorkSpace()
        {
            try
            {
                if (PrevWorkSpace != null)
                {
                    // PrevWorkSpace is left unchanged, so repeated calls keep returning to the
                    // same workspace.
                    ActiveWorkSpace = PrevWorkSpace;
                }
            }
            catch (Exception)
            {
                // If anything fails while switching back, the code falls back to the Home
                // workspace.
                this.SetActive<HomeVM>();
            }
        }

        /// <summary>
        /// Set current WorkSpace to the WorkSpace with type equals to T.
        /// When creating an instance, pass the parent into it
        /// via public BaseWorkSpace.Parent property.
        /// </summary>
        public BaseWorkSpaceVM SetActive<T>()
        {
            // The query is lazy, so each Count() and First() call below scans the collection
            // again.
            var searchWS = WorkSpaceColl.Where(x => x.GetType() == typeof(T));

            if (searchWS.Count() == 1)
            {
                // While Preferences is active, switching to an existing workspace does nothing, so
                // Preferences is left through SetPrevWorkSpace.
                if (this.ActiveWorkSpace.GetType() != typeof(PrefVM))
                {
                    PrevWorkSpace = ActiveWorkSpace;
                    ActiveWorkSpace = searchWS.First();
                }
            }
            else if (searchWS.Count() == 0)
            {
                // Activator needs a public parameterless constructor, which PrefVM and WelcomeVM
                // provide. Example: with Home active, the first SetActive<PrefVM> creates PrefVM,
                // sets Prev to Home, sets Active to PrefVM, and shows the menu.
                var newWS = Activator.CreateInstance(typeof(T)) as BaseWorkSpaceVM;
                newWS.Parent = Parent;
                WorkSpaceColl.Add(newWS);
                PrevWorkSpace = ActiveWorkSpace;
                ActiveWorkSpace = newWS;
            }
            else
            {
                // Reached only if the collection holds two instances of T, which breaks the
                // one-per-type rule.
                throw new Exception("Some workspace created more than once");
            }

            // The menu is hidden only for the Welcome workspace. Any type not listed here leaves
            // MenuVisibility as it was.
            switch (ActiveWorkSpace)
            {
                case WelcomeVM _:
                    Parent.MenuVisibility = false;
                    break;
                case HomeVM _:
                    Parent.MenuVisibility = true;
                    break;
                case PrefVM _:
                    Parent.MenuVisibility = true;
                    break;
                case AllPublicMessVM _:
                    Parent.MenuVisibility = true;
                    break;
            }

            return ActiveWorkSpace;
        }
    }
}
