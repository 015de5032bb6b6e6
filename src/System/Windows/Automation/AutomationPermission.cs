using System;
using System.ComponentModel;
using System.Security;
using System.Security.Permissions;
using System.Globalization;

using MS.Internal.WindowsBase;

namespace System.Windows.Automation
{
    /// <summary>
    /// AutomationPermission controls whether the caller can download
    /// the state of the application. Since all of UIAutomations
    /// members are static, instances of these types should
    /// never exist. Hence, there are no instance specific members.
    /// </summary>
    [Serializable]
    public sealed class AutomationPermission: CodeAccessPermission, IUnrestrictedPermission
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="state">
        /// If state is PermissionState.Unrestricted, <c>Flags</c> is set to
        /// <c>AutomationPermissionFlag.AllFlags</c>, otherwise it is set to
        /// <c>AutomationPermissionFlag.NoFlags</c>.
        /// </param>
        /// <exception cref="ArgumentException" /> if state is not a valid
        /// <c>PermissionState</c> value
        public AutomationPermission(PermissionState state)
        {
            if (state == PermissionState.Unrestricted)
            {
                _flags = AutomationPermissionFlag.AllFlags;
            }
            else if (state == PermissionState.None)
            {
                _flags = AutomationPermissionFlag.NoFlags;
            }
            else
            {
                throw new InvalidEnumArgumentException("state", (int)state, typeof(PermissionState));
            }
        }

        internal static void Demand(AutomationPermissionFlag flags)
        {
            AutomationPermission perm = new AutomationPermission(flags);
            perm.Demand();
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="flag">
        /// Create an instance initialized with with this value.
        /// </param>
        /// <exception cref="ArgumentException" /> if flag is not a valid
        /// <c>AutomationPermissionFlag</c> value
        public AutomationPermission(AutomationPermissionFlag flag)
        {
            VerifyFlag(flag);
            _flags = flag;
        }

        public override bool Equals(object o)
        {
            AutomationPermission p = o as AutomationPermission;
            if (p == null)
            {
                return false;
            }
            return _flags == p._flags;
        }

        // see comment for Object.GetHashCode()
        public override int GetHashCode()
        {
            return (int)_flags;
        }

        // verifies passed in flag; throws if unreasonable flags are being
        // passed in
        private void VerifyFlag(AutomationPermissionFlag flag)
        {
            // only the lowest three bits are valid flags
            const int nonValidFlags = ~0x7;

            if ((((int)flag) & nonValidFlags) != 0)
            {
                throw new InvalidEnumArgumentException("flag", (int)flag, typeof(AutomationPermissionFlag));
            }
        }

        /// <summary>
        /// Permission state.
        /// </summary>
        /// <exception cref="ArgumentException" />
        public AutomationPermissionFlag Flags
        {
            get
            {
                return _flags;
            }
            set
            {
                VerifyFlag(value);
                _flags = value;
            }
        }

        /// <summary>
        /// Is this permission unrestricted?
        /// </summary>
        public bool IsUnrestricted()
        {
            return _flags == AutomationPermissionFlag.AllFlags;
        }

        /// <summary>
        /// Is this object a subset of the specified permission?
        /// </summary>
        public override bool IsSubsetOf(IPermission target)
        {
            // passing null is equivalent to empty permission
            if (target == null)
            {
                return _flags == AutomationPermissionFlag.NoFlags;
            }
            AutomationPermission myTarget = target as AutomationPermission;
            if (myTarget == null)
            {
                throw new ArgumentException(SR.Get(SRID.ArgumentMustBeOfTypeAutomationPermission), "target");
            }
            // if the target is unrestricted, we're a subset
            if (myTarget.IsUnrestricted())
            {
                return true;
            }
            // the target isn't unrestricted, so if we are,
            // we can't be a subset
            if (IsUnrestricted())
            {
                return false;
            }
            // we're a subset if none of our flags is missing from the target
            return (((int)_flags) & (~(int)(myTarget._flags))) == 0;
        }

        /// <summary>
        /// Compute the common subset of this permission and the specified
        /// permission.
        /// </summary>
        public override IPermission Intersect(IPermission target)
        {
            // a null target has no common subset
            if (target == null)
            {
                return null;
            }
            AutomationPermission myTarget = target as AutomationPermission;
            if (myTarget == null)
            {
                throw new ArgumentException(SR.Get(SRID.ArgumentMustBeOfTypeAutomationPermission), "target");
            }
            // if target is unrestricted, the intersection is this.
            if (myTarget.IsUnrestricted())
            {
                return Copy();
            }
            // if our state is unrestricted, the intersection
            // is the target
            if (IsUnrestricted())
            {
                return myTarget.Copy();
            }
            // if the flags don't overlap, then they have
            // no common subset returning null is expected.
            if ((_flags & myTarget._flags) == AutomationPermissionFlag.NoFlags)
            {
                return null;
            }
            // Otherwise, find common flags
            return new AutomationPermission(_flags & myTarget._flags);
        }

        /// <summary>
        /// Compute and return the union of this permission and the specified
        /// permission.
        /// </summary>
        public override IPermission Union(IPermission target)
        {
            // a null target adds nothing
            if (target == null)
            {
                return Copy();
            }
            AutomationPermission myTarget = target as AutomationPermission;
            if (myTarget == null)
            {
                throw new ArgumentException(SR.Get(SRID.ArgumentMustBeOfTypeAutomationPermission), "target");
            }
            // if either permission is UR, make UR
            if (IsUnrestricted() || myTarget.IsUnrestricted())
            {
                return new AutomationPermission(PermissionState.Unrestricted);
            }
            // union bitwise the flags of target and this.
            return new AutomationPermission(_flags | myTarget._flags);
        }

        /// <summary>
        /// Copy this permission.
        /// </summary>
        public override IPermission Copy()
        {
            return new AutomationPermission(_flags);
        }

        /// <summary>
        /// Encode this permission in XML.
        /// </summary>
        public override SecurityElement ToXml()
        {
            string className = this.GetType().AssemblyQualifiedName;
            SecurityElement root = new SecurityElement("IPermission");
            root.AddAttribute("class", className);
            root.AddAttribute("Version", _xmlSchemaVersion.ToString(CultureInfo.InvariantCulture));
            root.AddAttribute("Unrestricted", this.IsUnrestricted().ToString(CultureInfo.InvariantCulture));
            if (!this.IsUnrestricted())
            {
                foreach (AutomationPermissionFlag f in Enum.GetValues(typeof(AutomationPermissionFlag)))
                {
                    // skip the AllFlags combination
                    if ((f != AutomationPermissionFlag.AllFlags) && ((f & _flags) != 0))
                    {
                        SecurityElement child = new SecurityElement(f.ToString(CultureInfo.InvariantCulture));
                        root.AddChild(child);
                    }
                }
            }
            return root;
        }

        /// <summary>
        /// Initialize this object from an XML encoding.
        /// </summary>
        public override void FromXml(SecurityElement se)
        {
            if (se == null)
            {
                throw new ArgumentNullException("se");
            }
            if (!se.Tag.Equals("IPermission"))
            {
                throw new ArgumentException(SR.Get(SRID.ParentTagMustBeIPermission), "se");
            }
            // verify type name
            string className = se.Attribute("class");
            if (className == null)
            {
                throw new ArgumentException(SR.Get(SRID.ParentTagMissingClassAttribute), "se");
            }
            Type type = Type.GetType(className, false);
            string typeName = (type == null) ? null : type.ToString();
            string thisName = this.GetType().ToString();
            if ((typeName == null) || !typeName.Equals(thisName))
            {
                throw new ArgumentException(SR.Get(SRID.ClassAttributeIsNotOfType0, thisName), "se");
            }
            string version = se.Attribute("Version");
            if (version != null)
            {
                if (!version.Equals(_xmlSchemaVersion.ToString(CultureInfo.InvariantCulture)))
                {
                    throw new ArgumentException(SR.Get(SRID.UnsupportedSchemaVersion), "se");
                }
            }
            bool unrestricted = Boolean.Parse(se.Attribute("Unrestricted"));
            if (unrestricted)
            {
                _flags = AutomationPermissionFlag.AllFlags;
            }
            else
            {
                _flags = AutomationPermissionFlag.NoFlags;
                if (se.Children != null)
                {
                    foreach (SecurityElement child in se.Children)
                    {
                        _flags |= (AutomationPermissionFlag)Enum.Parse(typeof(AutomationPermissionFlag), child.Tag);
                    }
                }
            }
        }

        // schema version for encoding
        private const int _xmlSchemaVersion = 1;

        // indicates which operations this permission allows
        private AutomationPermissionFlag _flags;
    }
}
