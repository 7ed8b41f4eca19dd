// Stand-in for Solvonex's licence provider: a licence key the code hands over for a control type is
// only stored (kept per type); nothing is checked here.
using System;
using System.Collections;

namespace Solvonex.Licensing
{
    public static class SolvonexLicenseProvider
    {
        private static Hashtable m_Keys = Hashtable.Synchronized(new Hashtable());

        /// <summary>Stores key for the control type t.</summary>
        public static void AddLicenseKey(Type t, string key)
        {
            m_Keys[t] = key;
        }
    }
}

// Stand-in for the namespace of Solvonex's WinForms plot, which 021 imports but uses nothing from
// (a namespace exists only with a type in it).
namespace Solvonex.Instrumentation.WF.Plot { internal static class NamespaceMarker { } }
