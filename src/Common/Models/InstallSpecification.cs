using System.Collections.Generic;

namespace Ixdalin.Ace.Bootstrapper.Common.Models
{
    public class InstallSpecification
    {
        public List<string> CorePackageIds { get; } = new List<string>();
        public bool CorePackagesSkippable { get; set; }
        /// <summary>Prerequisite id to the core package ids that require it.</summary>
        public Dictionary<string, List<string>> MandatoryPrerequisites { get; } = new Dictionary<string, List<string>>();
    }
}
