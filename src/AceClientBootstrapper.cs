/*
 * Declares the WiX bootstrapper application for the client bundle. The assembly attribute points
 * the Burn engine at AceClientBootstrapper. Its constructor fills InstallSpecification through a
 * fluent builder before the engine calls Run. Run writes a verbose log entry and then hands
 * control to the base class.
 */
using Ixdalin.Ace.Bootstrapper.Common;
using Ixdalin.Ace.Bootstrapper.Common.Models;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using System.Collections.Generic;

[assembly: BootstrapperApplication(typeof(Ixdalin.Ace.Bootstrapper.Client.AceClientBootstrapper))]

namespace Ixdalin.Ace.Bootstrapper.Client
{
    public class AceClientBootstrapper : AceBootstrapper
    {
        /// <summary>
        /// Each prerequisite id is paired with a list holding the one core package it is given for.
        /// NetFx48Redist goes with MapAppSetup, and the two Visual C++ runtimes and the desktop
        /// runtime go with AceClientSetup.
        /// </summary>
        public AceClientBootstrapper()
        {
            InstallSpecification = new InstallSpecificationBuilder()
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
        }
        /// <summary>
        /// Get-only, so the specification assigned in the constructor is the one the base class
        /// reads for the object's whole lifetime.
        /// </summary>
        protected override InstallSpecification InstallSpecification { get; }
        protected override void Run()
        {
            this.Engine.Log(LogLevel.Verbose, "Launching custom AceClientBootstrapper UX");
            // The log entry is written before base.Run, so it appears ahead of anything the base
            // run logic logs.
            base.Run();
        }
    }
}
