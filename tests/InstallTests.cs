/*
 * Tests the model and view models against the client bootstrapper's own specification. The test
 * class is itself the bootstrapper and bundle provider. It writes a data file listing four
 * packages, raises engine callbacks directly, and checks selection, planned request states and the
 * final message.
 */
using Ixdalin.Ace.Bootstrapper.Client;
using Ixdalin.Ace.Bootstrapper.Common;
using Ixdalin.Ace.Bootstrapper.Common.Models;
using Ixdalin.Ace.Bootstrapper.Common.ViewModels;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace Ixdalin.Ace.Bootstrapper.Tests
{
    public class InstallTests : AceClientBootstrapper
    {
        private readonly IBootstrapperApplication burn;
        private readonly InstallerViewModel viewModel;

        public InstallTests()
        {
            var packages = new[] { "NetFx48Redist", "VisualCPlusPlus2019x86Runtime", "AceClientSetup", "MapAppSetup" }
                .Select(id => $"<WixPackageProperties Package='{id}' />");
            // The file must exist before the model is built, because its constructor loads the
            // bundle; no DisplayName is written, so those stay null.
            File.WriteAllText(
                Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BootstrapperApplicationData.xml"),
                "<BootstrapperApplicationData xmlns='http://schemas.microsoft.com/wix/2010/BootstrapperApplicationData'>"
                    + "<WixBundleProperties DisplayName='AMS Client' />" + string.Concat(packages) + "</BootstrapperApplicationData>");
            burn = this;
            viewModel = new InstallerViewModel(new BootstrapperModel(this, new DefaultInstallStrategy(InstallSpecification), this));
        }

        [Fact]
        public void InstallsKeptCorePackagesAndOnlyTheirPrerequisites()
        {
            burn.OnDetectPackageComplete("MapAppSetup", 0, PackageState.Absent);
            Assert.Equal(PackageState.Absent, Row("MapAppSetup").Package.PackageState);

            Row("AceClientSetup").IsSelected = false;
            Row("NetFx48Redist").IsSelected = false;
            // Unticking leaves a package selected when the strategy still requests it, as expected
            // here for this prerequisite.
            Assert.True(Row("NetFx48Redist").IsSelected);
            Assert.Equal(RequestState.None, Plan("AceClientSetup"));
            Assert.Equal(RequestState.None, Plan("VisualCPlusPlus2019x86Runtime"));
            Assert.Equal(RequestState.Present, Plan("NetFx48Redist"));
            Assert.Equal(RequestState.Present, Plan("MapAppSetup"));

            // A negative plan status takes the failure branch, so no apply is started and the
            // message reads as failed.
            burn.OnPlanComplete(-1);
            Assert.Equal("Install failed", viewModel.Message);
        }

        private PackageViewModel Row(string packageId)
        {
            return viewModel.Packages.Single(row => row.Package.Id == packageId);
        }

        private RequestState Plan(string packageId)
        {
            // The strategy never returns Absent, so getting it back would mean the plan handler
            // did not run.
            var state = RequestState.Absent;
            burn.OnPlanPackageBegin(packageId, ref state);
            return state;
        }
    }
}
