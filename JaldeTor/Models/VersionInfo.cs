using System;

namespace JaldeTor.Models
{
    public class VersionInfo
    {
        public bool Deprecated { get; set; }

        public string LatestVersionNumber { get; set; }

        public string InstalledVersionNumber { get; set; }

        /// <summary>
        /// True unless the latest version is higher than the installed one; a number that can't
        /// be read counts as up to date.
        /// </summary>
        public bool IsUsingLatestVersion =>
            !Version.TryParse(LatestVersionNumber, out var latest) ||
            !Version.TryParse(InstalledVersionNumber, out var installed) ||
            installed >= latest;
    }

    public class VersionInfoDto : BaseDto<VersionInfo> { }
}
