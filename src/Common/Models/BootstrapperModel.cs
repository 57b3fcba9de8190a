/*
 * Holds the installer state and drives the engine through detect, plan and apply by handling its
 * events. Detection records each package's state on the bundle. Planning asks the strategy about
 * each package using the current skip set. A successful plan starts apply, while a failed plan or
 * a finished apply stores the status. Each change raises Changed for the view.
 */
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixdalin.Ace.Bootstrapper.Common.Models
{
    public class BootstrapperModel
    {
        private readonly BootstrapperApplication bootstrapper;

        public BootstrapperModel(BootstrapperApplication bootstrapper, DefaultInstallStrategy strategy, IBundleProvider bundleProvider)
        {
            this.bootstrapper = bootstrapper;
            Strategy = strategy;
            Bundle = bundleProvider.GetBundle();
            bootstrapper.DetectPackageComplete += (sender, e) =>
            {
                // First throws if the engine reports a package id that is absent from the bundle
                // data.
                Bundle.Packages.First(package => package.Id == e.PackageId).PackageState = e.State;
                Changed?.Invoke(this, EventArgs.Empty);
            };
            bootstrapper.PlanPackageBegin += (sender, e) => e.State = Strategy.GetRequestState(e.PackageId, SkippedPackageIds);
            bootstrapper.PlanComplete += (sender, e) =>
            {
                if (e.Status < 0)
                {
                    Finish(e.Status);
                }
                else
                {
                    bootstrapper.Engine.Apply(IntPtr.Zero);
                }
            };
            bootstrapper.ApplyComplete += (sender, e) => Finish(e.Status);
        }

        public event EventHandler Changed;
        public Bundle Bundle { get; }
        public DefaultInstallStrategy Strategy { get; }
        public ISet<string> SkippedPackageIds { get; } = new HashSet<string>();
        public int? Status { get; private set; }
        /// <summary>
        /// Installing is offered only while an engine is present and no status has been recorded,
        /// so it can run at most once.
        /// </summary>
        public bool CanInstall => bootstrapper.Engine != null && Status == null;

        public void Skip(string packageId, bool skip)
        {
            // The discard turns the choice between Add and Remove into one statement, and
            // repeating a skip or unskip changes nothing.
            _ = skip ? SkippedPackageIds.Add(packageId) : SkippedPackageIds.Remove(packageId);
            Changed?.Invoke(this, EventArgs.Empty);
        }

        public void Install()
        {
            bootstrapper.Engine.Plan(LaunchAction.Install);
        }

        private void Finish(int status)
        {
            Status = status;
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }
}
