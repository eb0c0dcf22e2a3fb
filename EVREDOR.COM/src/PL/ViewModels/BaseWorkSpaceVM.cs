/*
 * Base class for the workspace view models that WorkSpaceManager switches between. It holds a
 * title fixed at construction and an untyped Parent, which GetParent reads back as the owning
 * HostVM. Each property setter raises a change notification only when the new value differs.
 */
using System;

namespace EVREDOR.COM.PL.ViewModels
{
    public class BaseWorkSpaceVM : BaseVM
    {
        #region Properties

        private String _Title;

        public String Title
        {
            get { return _Title; }
            set
            {
                if (_Title != value)
                {
                    _Title = value;
                    Notify("Title");
                }
            }
        }

        private Object _Parent;

        public Object Parent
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

        private BaseWorkSpaceVM()
        {
            CommandsInitialization();
        }

        public BaseWorkSpaceVM(String title) : this()
        {
            // The title is written to the field rather than the property, so constructing a
            // workspace raises no change notification.
            _Title = title;
        }
        #endregion Properties
        public HostVM GetParent()
        {
            // The 'as' cast gives null when Parent is unset or is not a HostVM, and callers that
            // dereference the result would then throw.
            return this.Parent as HostVM;
        }

        private void CommandsInitialization()
        {
        }
    }
}
