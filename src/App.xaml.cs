/*
 * Starts the installer window from a WPF Application. OnStartup builds an install specification
 * and passes it to a DefaultInstallStrategy. It puts that strategy, a new AceClientBootstrapper
 * and a bundle provider into a BootstrapperModel. That model goes into an InstallerViewModel,
 * which becomes the data for the InstallerShell that is shown. The nested DummyBundleProvider
 * returns a bundle built entirely from literal package values.
 */
using Ixdalin.Ace.Bootstrapper.Common;
using Ixdalin.Ace.Bootstrapper.Common.Models;
using Ixdalin.Ace.Bootstrapper.Common.ViewModels;
using System.Collections.Generic;
using System.Windows;

namespace Ixdalin.Ace.Bootstrapper.Client
{
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            // base.OnStartup runs first, so the Application's Startup event is raised before the
            // window is composed.
            base.OnStartup(e);

            // Uses the same package ids and prerequisite pairs as the AceClientBootstrapper
            // constructor, but built separately. Editing one list leaves the other unchanged, and
            // the strategy below receives this copy, not the bootstrapper's own property.
            var installSpecification = new InstallSpecificationBuilder()
                .WithCorePackageIds(new[] { "AceClientSetup", "MapAppSetup" })
                .WithSkippableCorePackages()
                .WithMandatoryPrerequisites(
                    "NetFx48Redist",
                    new List<string>() { "MapAppSetup" }
                ).WithMandatoryPrerequisites(
                    "VisualCPlusPlus2010Sp1",
                    new List<string>() { "AceClientSetup" }
                ).WithMandatoryPrerequisites(
                    "VisualCPlusPlus2019x86Runtime",
                    new List<string>() { "AceClientSetup" }
                ).WithMandatoryPrerequisites(
                    "WindowsDesktopRuntime5x86",
                    new List<string>() { "AceClientSetup" }
                ).AsInstallSpecification();

            // Composed from the inside out. The model takes the bootstrapper, the strategy and the
            // bundle source, the view model wraps the model, and the shell wraps the view model.
            var installerShell = new InstallerShell(
                new InstallerViewModel(
                     new BootstrapperModel(
                        new AceClientBootstrapper(),
                        new DefaultInstallStrategy(installSpecification),
                        new DummyBundleProvider()
                    )
                )
            );
            installerShell.Show();
        }

        /// <summary>
        /// Implements IBundleProvider with a fixed bundle named "AMS Client", so the model receives
        /// package metadata and states from these literals.
        /// </summary>
        private class DummyBundleProvider : IBundleProvider
        {
            /// <summary>
            /// Each call builds and returns a new Bundle and a new package array.
            /// </summary>
            public Bundle GetBundle()
            {
                var dummyBundle = new Bundle();
                dummyBundle.Name = "AMS Client";
                dummyBundle.Packages = new[]
                {
                    new Package()
                    {
                        // The three runtime entries are marked IsPermanent. The .NET 4.8 and C++
                        // 2010 entries report Present, and the C++ 2019 entry reports Absent. Both
                        // core packages report Absent and leave IsPermanent unset.
                        Id = "NetFx48Redist",
                        DisplayName = ".NET 4.8 Framework",
                        Description = "Runtime for .NET 4.8 Framework",
                        Version = "4.8",
                        IsPermanent = true,
                        PackageState = Microsoft.Tools.WindowsInstallerXml.Bootstrapper.PackageState.Present
                    },
                    new Package()
                    {
                        Id = "VisualCPlusPlus2010Sp1",
                        DisplayName = "Visual C++ 2010 Runtime",
                        Description = "Runtime for Visual C++ 2010",
                        Version = "2010.2",
                        IsPermanent = true,
                        PackageState = Microsoft.Tools.WindowsInstallerXml.Bootstrapper.PackageState.Present
                    },
                    new Package()
                    {
                        Id = "VisualCPlusPlus2019x86Runtime",
                        DisplayName = "Visual C++ 2019 Runtime",
                        Description = "Runtime for Visual C++ 2019",
                        Version = "14.24.28127.04",
                        IsPermanent = true,
                        PackageState = Microsoft.Tools.WindowsInstallerXml.Bootstrapper.PackageState.Absent
                    },
                    new Package()
                    {
                        Id = "AceClientSetup",
                        DisplayName = "Access Management System Dialogs",
                        Description = "Dialogs for AMS",
                        Version = "1.0.0",
                        PackageState = Microsoft.Tools.WindowsInstallerXml.Bootstrapper.PackageState.Absent
                    },
                    new Package()
                    {
                        Id = "MapAppSetup",
                        DisplayName = "Access Management System Map View",
                        Description = "Map View for AMS",
                        Version = "1.0.0",
                        PackageState = Microsoft.Tools.WindowsInstallerXml.Bootstrapper.PackageState.Absent
                    }
                };
                // The array holds five packages, and the specification's WindowsDesktopRuntime5x86
                // id is not among them.
                return dummyBundle;
            }
        }
    }
}
