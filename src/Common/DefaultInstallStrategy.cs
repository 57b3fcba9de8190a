/*
 * Decides whether the engine should install each package, from the install specification and the
 * package ids the user chose to skip.
 */
using Ixdalin.Ace.Bootstrapper.Common.Models;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using System.Collections.Generic;
using System.Linq;

namespace Ixdalin.Ace.Bootstrapper.Common
{
    public class DefaultInstallStrategy
    {
        private readonly InstallSpecification installSpecification;

        public DefaultInstallStrategy(InstallSpecification installSpecification)
        {
            this.installSpecification = installSpecification;
        }

        public RequestState GetRequestState(string packageId, ICollection<string> skippedPackageIds)
        {
            // A prerequisite follows the packages that need it: it is requested if any of them is
            // requested, checked recursively. Skipping all of them, or an empty list, gives None.
            if (installSpecification.MandatoryPrerequisites.TryGetValue(packageId, out var requiredBy))
            {
                return requiredBy.Any(id => GetRequestState(id, skippedPackageIds) == RequestState.Present)
                    ? RequestState.Present
                    : RequestState.None;
            }
            if (!installSpecification.CorePackageIds.Contains(packageId))
            {
                return RequestState.None;
            }
            // Core packages stay requested when skipping is disabled, even if their ids are in the
            // skipped set.
            return installSpecification.CorePackagesSkippable && skippedPackageIds.Contains(packageId)
                ? RequestState.None
                : RequestState.Present;
        }
    }
}
