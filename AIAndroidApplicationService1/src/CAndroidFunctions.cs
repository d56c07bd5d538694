/*
 * Tells whether a package with the given name is installed. It walks the package manager's list of
 * installed packages and compares names without regard to case. Failures are logged and passed on
 * through the exception service, and the list is disposed on every exit path.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using GalroRio;

namespace AIAndroidApplicationService1
{
    public static class CAndroidFunctions
    {

        //============================================================
        #region "ОБЩИЕ ПУБЛИЧНЫЕ МЕТОДЫ КЛАССА"
        //--------------------------------------------------


        //============================================================
        public static bool IsPackageInstalled(String iTargetPackage)
        {
            const string methodName = "IsPackageInstalled(System.String)";
            object[,] callerArgs = { { "iTargetPackage", iTargetPackage }
                                   };

            bool result = default;

            IList<PackageInfo> installedPackages = default;

            try
            {
                CExceptionService.MethodBodyLog(typeof(CAndroidFunctions), methodName, callerArgs);


                installedPackages = Application.Context.PackageManager.GetInstalledPackages(PackageInfoFlags.MatchAll);
                foreach (var package in installedPackages)
                {
                    // The comparison ignores case, so "Com.Example.App" matches an installed
                    // "com.example.app"; a null name throws here and is reported through the
                    // general catch.
                    if (iTargetPackage.Equals(package.PackageName, StringComparison.InvariantCultureIgnoreCase))
                    {
                        result = true;
                        // The scan stops at the first match, so the rest of the list is not
                        // examined.
                        break;
                    }
                }

            }
            catch (CException ex)
            {
                ex.MethodThrow(methodName);
            }
            catch (Exception ex)
            {
                CExceptionService.MethodExceptionThrow(typeof(CAndroidFunctions), ex);
            }
            finally
            {
                try
                {
                    // Runs whether the lookup succeeded or threw; an exception from disposal is
                    // handed to FinallyExceptionThrow.
                    CExceptionService.ObjectDispose(installedPackages, true);
                }
                catch (Exception ex)
                {
                    CExceptionService.FinallyExceptionThrow(ex);
                }
            }


            return result;
        }
        //============================================================


        //--------------------------------------------------
        #endregion
        //============================================================

    }
}
