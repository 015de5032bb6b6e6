using System;
using System.Security;
using System.Security.Permissions;
using System.Windows.Automation;
using Xunit;

namespace AutomationTests
{
    public class PermissionTests
    {
        [Fact]
        public void UnionIntersectAndSubset()
        {
            // Read and Write share no flag, so the checks below show how Union, Intersect and
            // IsSubsetOf combine them.
            AutomationPermission read = new AutomationPermission(AutomationPermissionFlag.Read);
            AutomationPermission write = new AutomationPermission(AutomationPermissionFlag.Write);

            AutomationPermission both = (AutomationPermission)read.Union(write);
            Assert.Equal(AutomationPermissionFlag.Read | AutomationPermissionFlag.Write, both.Flags);
            Assert.True(read.IsSubsetOf(both));
            Assert.False(both.IsSubsetOf(read));
            Assert.Equal(AutomationPermissionFlag.Read, ((AutomationPermission)both.Intersect(read)).Flags);
            // With no flag in common, the intersection is null rather than a permission holding
            // NoFlags.
            Assert.Null(read.Intersect(write));
        }

        [Fact]
        public void AttributeCreatesThePermissionAndCopiesKeepIt()
        {
            AutomationPermissionAttribute attribute = new AutomationPermissionAttribute(SecurityAction.Demand);
            attribute.Flags = AutomationPermissionFlag.Input;
            AutomationPermission permission = (AutomationPermission)attribute.CreatePermission();
            Assert.Equal(AutomationPermissionFlag.Input, permission.Flags);
            Assert.Equal(permission, permission.Copy());
            // The test expects a demand for Input alone to succeed without throwing.
            permission.Demand();
            // Union only accepts another AutomationPermission; any other permission type throws,
            // and only the start of the message is checked.
            ArgumentException e = Assert.Throws<ArgumentException>(() => permission.Union(new SecurityPermission(PermissionState.None)));
            Assert.StartsWith("Argument must be of type AutomationPermission.", e.Message);
        }

        [Fact]
        public void XmlRoundTripKeepsTheFlags()
        {
            AutomationPermission permission = new AutomationPermission(AutomationPermissionFlag.Read | AutomationPermissionFlag.Input);
            AutomationPermission copy = new AutomationPermission(AutomationPermissionFlag.NoFlags);
            copy.FromXml(permission.ToXml());
            Assert.Equal(permission.Flags, copy.Flags);
            // A NoFlags document clears the Read and Input flags left by the first round trip, so
            // FromXml replaces the flags rather than adding to them.
            copy.FromXml(new AutomationPermission(AutomationPermissionFlag.NoFlags).ToXml());
            Assert.Equal(AutomationPermissionFlag.NoFlags, copy.Flags);
        }

        [Fact]
        public void FromXmlWithAnotherClassThrowsWithItsMessage()
        {
            SecurityElement se = new SecurityElement("IPermission");
            // The class attribute names System.String, so FromXml rejects the element even though
            // it also says Unrestricted.
            se.AddAttribute("class", typeof(string).AssemblyQualifiedName);
            se.AddAttribute("Unrestricted", "true");
            ArgumentException e = Assert.Throws<ArgumentException>(() => new AutomationPermission(AutomationPermissionFlag.NoFlags).FromXml(se));
            Assert.Contains("The class attribute is not of type System.Windows.Automation.AutomationPermission.", e.Message);
        }
    }
}
