/*
 * Describes the bundle shown by the installer: its name and its packages, each carrying its
 * detected state, plus an interface for whatever supplies them.
 */
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace Ixdalin.Ace.Bootstrapper.Common.Models
{
    public interface IBundleProvider
    {
        Bundle GetBundle();
    }

    public class Bundle
    {
        public string Name { get; set; }
        public Package[] Packages { get; set; }
    }

    public class Package
    {
        public string Id { get; set; }
        public string DisplayName { get; set; }
        public string Description { get; set; }
        public string Version { get; set; }
        public bool IsPermanent { get; set; }
        public PackageState PackageState { get; set; }
    }
}
