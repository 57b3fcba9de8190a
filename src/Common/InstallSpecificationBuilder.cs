/*
 * Fills one install specification through chained calls and returns that same instance, so builder
 * calls made afterwards still change a specification already handed out.
 */
using Ixdalin.Ace.Bootstrapper.Common.Models;
using System.Collections.Generic;

namespace Ixdalin.Ace.Bootstrapper.Common
{
    public class InstallSpecificationBuilder
    {
        private readonly InstallSpecification installSpecification = new InstallSpecification();

        public InstallSpecificationBuilder WithCorePackageIds(IEnumerable<string> packageIds)
        {
            // Ids accumulate across calls, and duplicates are kept as given.
            installSpecification.CorePackageIds.AddRange(packageIds);
            return this;
        }

        public InstallSpecificationBuilder WithSkippableCorePackages()
        {
            installSpecification.CorePackagesSkippable = true;
            return this;
        }

        public InstallSpecificationBuilder WithMandatoryPrerequisites(string packageId, List<string> requiredBy)
        {
            // A second call for the same prerequisite replaces its list instead of merging, and
            // the list is stored by reference.
            installSpecification.MandatoryPrerequisites[packageId] = requiredBy;
            return this;
        }

        public InstallSpecification AsInstallSpecification()
        {
            return installSpecification;
        }
    }
}
