/*
 * Runs the bootstrapper application. It reads the bundle name and package list from the data file
 * next to the assembly, wires a model to the engine, shows the installer window modally, and quits
 * the engine with the model's status once the window closes.
 */
using Ixdalin.Ace.Bootstrapper.Common.Models;
using Ixdalin.Ace.Bootstrapper.Common.ViewModels;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Ixdalin.Ace.Bootstrapper.Common
{
    public abstract class AceBootstrapper : BootstrapperApplication, IBundleProvider
    {
        protected abstract InstallSpecification InstallSpecification { get; }

        public Bundle GetBundle()
        {
            XNamespace ns = "http://schemas.microsoft.com/wix/2010/BootstrapperApplicationData";
            var data = XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BootstrapperApplicationData.xml"));
            return new Bundle()
            {
                Name = (string)data.Root.Element(ns + "WixBundleProperties").Attribute("DisplayName"),
                Packages = data.Root.Elements(ns + "WixPackageProperties").Select(package => new Package()
                {
                    Id = (string)package.Attribute("Package"),
                    DisplayName = (string)package.Attribute("DisplayName")
                }).ToArray()
            };
        }

        protected override void Run()
        {
            // The model subscribes to the engine's events in its constructor, so it has to exist
            // before Detect is called.
            var model = new BootstrapperModel(this, new DefaultInstallStrategy(InstallSpecification), this);
            Engine.Detect();
            new InstallerShell(new InstallerViewModel(model)).ShowDialog();
            // Status stays null if nothing was planned or applied, for example when the window is
            // closed early, and that case exits with 0.
            Engine.Quit(model.Status ?? 0);
        }
    }
}
