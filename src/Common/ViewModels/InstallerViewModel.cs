/*
 * Adapts the bootstrapper model for the window. One view model exposes the bundle and the install
 * result and refreshes every binding on each model change. Each package row maps its checkbox onto
 * the skip set.
 */
using Ixdalin.Ace.Bootstrapper.Common.Models;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Ixdalin.Ace.Bootstrapper.Common.ViewModels
{
    public class InstallerViewModel : INotifyPropertyChanged
    {
        private readonly BootstrapperModel model;

        public InstallerViewModel(BootstrapperModel model)
        {
            this.model = model;
            // An empty name refreshes every binding.
            model.Changed += (sender, e) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(string.Empty));
        }

        public event PropertyChangedEventHandler PropertyChanged;
        public string BundleName => model.Bundle.Name;
        /// <summary>
        /// Rows are rebuilt on every read but wrap the same Package objects, so state lives in the
        /// model, not in the rows.
        /// </summary>
        public IEnumerable<PackageViewModel> Packages => model.Bundle.Packages.Select(package => new PackageViewModel(model, package));
        public bool CanInstall => model.CanInstall;
        /// <summary>
        /// A null status shows no message, 0 or above reads as complete, and a negative status
        /// reads as failed.
        /// </summary>
        public string Message => model.Status == null ? null : model.Status >= 0 ? "Install complete" : "Install failed";

        public void Install()
        {
            model.Install();
        }
    }

    public class PackageViewModel
    {
        private readonly BootstrapperModel model;

        public PackageViewModel(BootstrapperModel model, Package package)
        {
            this.model = model;
            Package = package;
        }

        public Package Package { get; }

        public bool IsSelected
        {
            // Reading asks the strategy rather than the skip set, so an unticked prerequisite
            // still reads as selected while a package needing it is kept.
            get => model.Strategy.GetRequestState(Package.Id, model.SkippedPackageIds) == RequestState.Present;
            set => model.Skip(Package.Id, !value);
        }
    }
}
