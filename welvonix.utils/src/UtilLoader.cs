using System;
using System.Collections.Generic;
using System.Reflection;
using System.IO;

namespace welvonix.utils
{
    /// <summary>
    /// This class provides static methods for loading utilities:
    /// </summary>
    static class UtilLoader
    {
        /// <summary>
        /// constructor of the static helper class
        /// </summary>
        static UtilLoader()
        {
            // The handler is registered when the class is first used, so only loads that fail
            // after that point reach it.
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(MyResolveEventHandler);
        }

        internal static IEnumerable<string> GetUtilityDirs()
        {
            List<string> p = new List<string>();
            // private utilities of the GUI
            p.Add(".");

            // Tutorial dir, where aute utilities are placed
            p.Add("./Utils");

            // the standard "local" utility dir
            string tw2000;
            // If the variable is not set, only the two relative folders are searched, and they
            // resolve against the current working directory.
            if((tw2000 = System.Environment.GetEnvironmentVariable("TTGLIB_HOME")) != null)
                p.Add(tw2000 + @"/Bin/Utils");

            return p;
        }

        internal static IEnumerable<string> GetUtilManagerPathes()
        {
            List<string> p = new List<string>();
            // private utilities of the GUI
            p.Add(@"../UtilManager.dll");

            // the standard "local" utility dir
            string tw2000;
            if((tw2000 = System.Environment.GetEnvironmentVariable("TTGLIB_HOME")) != null)
                p.Add(tw2000 + @"/Bin/UtilManager.dll");

            // The order of the paths sets which copy wins: the parent folder first, then the home
            // folder, then the working directory.
            p.Add(@"./UtilManager.dll");

            return p;
        }

        internal static Assembly MyResolveEventHandler(object sender, ResolveEventArgs args)
        {
            // Only names containing "UtilManager" are resolved here; every other request returns
            // null and the load fails as usual.
            if(args.Name.Contains("UtilManager"))
            {
                foreach (string dirname in UtilLoader.GetUtilManagerPathes())
                {
                    try
                    {
                        // The first path that loads is returned, and a missing file throws and
                        // moves on to the next path.
                        return Assembly.LoadFrom(dirname);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            return null;
        }

        // loading a utility class with a given name;
        internal static IUtility LoadUtility(string name, out string error)
        {
            error = "All ok";
            Exception cause = null;

            // first seeking for dlls in the util directories
            foreach  (string dirname in UtilLoader.GetUtilityDirs())
            {
                // we are sokking only for dll's. If any errors occure - jump over to the net one 
                try
                {
                    // Folders are searched in GetUtilityDirs order, so the first DLL that has a
                    // matching type wins even if a later folder holds a newer one.
                    string[] dir_array = Directory.GetFiles(dirname, "*.dll");
                    foreach  (string s in dir_array)
                    {
                        // seeking for the first dll which contains the named Utility
                            try
                            {
                                // loading the assembly from thedll
                                Type[] arr = Assembly.LoadFrom(s).GetTypes();
                                // pocessing the types of the dll
                                foreach (Type t in arr)
                                {
                                    // The match uses the short type name, so types with the same
                                    // name in different namespaces collide; a parameterless
                                    // constructor is required.
                                    if(  (t.Name == name) && (typeof(IUtility).IsAssignableFrom(t)) )
                                        return (IUtility)(Activator.CreateInstance(t));
                                }
                            }
                            catch (Exception e)
                            {
                                // problems, when looking for a utility: the last one is told
                                // with the error below
                                cause = e;
                            }
                    }
                }
                catch (Exception)
                {
                }
            }
            
            // giving up yet
            error = String.Format("Cannot find utility \"{0}\". Some functionality will be disabled.\nYou can try to (re)install the latest version of ralrenorLib.", name)
                + (cause == null ? "" : "\n" + cause.GetBaseException().Message);
            return null;
        }

        internal static List<string> findAvailableUtilities()
        {
            IEnumerable<string> p = UtilLoader.GetUtilityDirs();
            List<string> names = new List<string>();
            foreach (string dirname in p)
            {
                try
                {
                    string[] dir_array = Directory.GetFiles(dirname, "*.dll");
                    foreach(string s in dir_array)
                    {

                        try
                        {
                            Type[] arr = Assembly.LoadFrom(s).GetTypes();
                            foreach(Type t in arr)
                            {
                                // The base names are left out so that only concrete utilities are
                                // listed; abstract types are not filtered and may appear.
                                if((typeof(IUtility).IsAssignableFrom(t)) && !(t.Name == "UtilityBase") && !(t.Name == "IUtility") )
                                {
                                    // Names are unique in the list, so the same utility found in
                                    // several folders appears once, in the order first found.
                                    if(names.IndexOf(t.Name) < 0)
                                        names.Add(t.Name);
                                }
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
            return names;
        }
    }
}
