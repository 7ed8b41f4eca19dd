/*
 * Reads and writes per-user boolean settings under a fixed subkey of the current user's registry
 * hive. A read falls back to the caller's default when the subkey, the entry or a convertible
 * value is missing, while a write creates the subkey if needed.
 */
namespace DevExpress.XtraCharts.Design {
    using System;
    using System.ComponentModel.Design;
    using System.Windows.Forms;
    using DevExpress.XtraCharts;
    using System.Drawing.Design;
    using System.Data;

    using DevExpress.Data;

    using DevExpress.Utils;
    using DevExpress.Utils.Drawing;
    using DevExpress.XtraEditors;

    public class RegistryHelper {
        public const string XtraChartsRegistryPath = @"Software\Northwind Components\XtraCharts\";
        public const string XtraChartsShowWizardRegistryEntry = "ShowWizard";

        public static bool GetBooleanRegistryValue(string entry, bool defaultValue) {
            using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(RegistryHelper.XtraChartsRegistryPath)) {
                if (key != null) {
                    object value = key.GetValue(entry);
                    // A stored bool is returned as is, but SetRegistryValue writes a bool as its
                    // string form, so values it wrote come back as "True" or "False" and take the
                    // conversion path below.
                    if (value is bool)
                        return (bool)value;
                    else if (value != null) {
                        // A value Convert.ToBoolean can't parse, such as "yes", throws here and
                        // falls through to the default instead of failing the caller.
                        try {
                            return Convert.ToBoolean(value);
                        }
                        catch {
                        }
                    }
                }
            }
            return defaultValue;
        }
        public static void SetRegistryValue(string entry, bool value) {
            // CreateSubKey opens the subkey or creates it, so the first write succeeds even where
            // no setting was ever stored.
            using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(RegistryHelper.XtraChartsRegistryPath)) {
                if (key == null)
                    throw new InvalidOperationException();
                key.SetValue(entry, value);
            }
        }
    }
}
