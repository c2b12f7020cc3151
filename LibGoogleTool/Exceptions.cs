/*
 * Exception types whose messages are localized resource strings, with the label name filled in
 * where one is given. LicenseBase.Check throws LicenseExpiredException when the trial is over and
 * the entered key does not match.
 */
using System;
using LibGoogleTool.Properties;

namespace LibGoogleTool
{
    /// <summary>The trial is over and no valid key was given.</summary>
    public class LicenseExpiredException : Exception
    {
        public LicenseExpiredException() : base(Resources.msg_LicenseExpiredException) { }
    }

    public class GoogleLabelNotFoundException : Exception
    {
        /// <summary>
        /// The label is the only format argument, so it fills the {0} placeholder of the resource
        /// text; the other label exceptions below build their messages the same way.
        /// </summary>
        public GoogleLabelNotFoundException(string label) : base(string.Format(Resources.msg_GoogleLabelNotFound, label)) { }
    }

    public class GoogleLabelDuplicatedException : Exception
    {
        public GoogleLabelDuplicatedException(string label) : base(string.Format(Resources.msg_GoogleLabelDuplicated, label)) { }
    }

    public class OtulookLabelNotFoundException : Exception
    {
        public OtulookLabelNotFoundException(string label) : base(string.Format(Resources.msg_OutlookLabelNotFound, label)) { }
    }

    public class OtulookLabelDuplicatedException : Exception
    {
        public OtulookLabelDuplicatedException(string label) : base(string.Format(Resources.msg_OutlookLabelDuplicated, label)) { }
    }
}
