using System;
using System.Security;
using System.Security.Permissions;

namespace System.Windows.Automation
{
    /// <summary>
    /// An attribute for specifying AutomationPermission declaratively.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly                  |
                    AttributeTargets.Class                     |
                    AttributeTargets.Struct                    |
                    AttributeTargets.Constructor               |
                    AttributeTargets.Method,
                    AllowMultiple = true, Inherited = false)]
    [Serializable]
    public sealed class AutomationPermissionAttribute :
        CodeAccessSecurityAttribute
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="action">
        /// This action is passed to CodeAccessSecurityAttribute's constructor.
        /// </param>
        public AutomationPermissionAttribute(SecurityAction action):
            base(action)
        {
        }

        /// <summary>
        /// Flags stored in the permission instance that CreatePermission()
        /// returns.
        /// </summary>
        public AutomationPermissionFlag Flags
        {
            get
            {
                return _flags;
            }
            set
            {
                _flags = value;
            }
        }

        /// <summary>
        /// Override from SecurityAttribute.
        /// </summary>
        public override IPermission CreatePermission()
        {
            return new AutomationPermission(_flags);
        }

        private AutomationPermissionFlag _flags;
    }
}
