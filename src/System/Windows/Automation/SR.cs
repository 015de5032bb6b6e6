using System.Globalization;
using System.Resources;

namespace System.Windows.Automation
{
    /// <summary>
    /// Ids of the library's messages; each names a string in SR.resx.
    /// </summary>
    internal enum SRID
    {
        /// <summary>
        /// Each member's name, through ToString, is the resource key, so renaming one needs the
        /// same rename in SR.resx.
        /// </summary>
        ArgumentMustBeOfTypeAutomationPermission,
        ClassAttributeIsNotOfType0,
        ElementMustBeADescendant,
        HwndMustBeNonNULL,
        IgnoreCaseRequiresString,
        InvalidOperation_ContextProvider,
        LogicalElementNoClickablePoint,
        MaxLengthMustBeGTEZero,
        MustBeAtLeastOneCondition,
        NativeElementMustBeAHWND,
        NodeDataItemNotRequested,
        ParentTagMissingClassAttribute,
        ParentTagMustBeIPermission,
        PersistentIdBadVersion,
        PersistentIdParseFail,
        ProviderError,
        ProviderLockBox,
        RawElementServerWrapperInvalidOperation,
        SearcherRootNotSet,
        StartNotInPath,
        UnsupportedPattern,
        UnsupportedSchemaVersion,
    }

    /// <summary>
    /// Gives the message of an SRID from the library's string resources.
    /// </summary>
    internal static class SR
    {
        private static readonly ResourceManager _resources = new ResourceManager("System.Windows.Automation.SR", typeof(SR).Assembly);

        internal static string Get(SRID id, params object[] args)
        {
            string message = _resources.GetString(id.ToString(), CultureInfo.CurrentUICulture);
            // Without args the message is returned as stored, so braces in it are not read as
            // format items; text comes in the UI culture, numbers in the current culture.
            return (args == null || args.Length == 0) ? message : String.Format(CultureInfo.CurrentCulture, message, args);
        }
    }
}
