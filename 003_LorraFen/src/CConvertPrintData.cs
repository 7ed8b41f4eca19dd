#region Using Directives

using System;
using System.Collections.Generic;
using System.Text;
using System.Data;

using LorraFen.ParameterReader;

#endregion

namespace LorraFen
{
    /// <summary>
    /// Converts menu and parameter data into a data set for printing.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class CConvertPrintData : IDisposable
    {
        #region Constants

        /// <summary>
        /// Label text for inactive nodes.
        /// </summary>
        private const string c_strNotActiveText = "inactive";

        /// <summary>
        /// Label text for active / visible nodes.
        /// </summary>
        private const string c_strActiveText = "active";

        #endregion

        #region Fields

        /// <summary>
        /// True if instance of control has been disposed.
        /// </summary>
        private bool _bDisposed = false;

        /// <summary>
        /// Data set containing menus and parameters
        /// organized in the tables RootMenu, Menu, Parameter, HeaderParameter and HeaderLabels.
        /// </summary>
        private DataSet _DataSet = null;

        /// <summary>
        /// Label text for inactive nodes.
        /// </summary>
        private string _strNotActiveText = c_strNotActiveText;

        /// <summary>
        /// Label text for active / visible nodes.
        /// </summary>
        private string _strActiveText = c_strActiveText;

        #endregion

        #region Constructor / Destructor

        /// <summary>
        /// ctor.
        /// </summary>
        public CConvertPrintData()
        {
            // Prepare dataset / tables.
            initDataset();
        }


        /// <summary>
        /// Destructor.
        /// </summary>
        ~CConvertPrintData()
        {
            // Just in case.
            Dispose();
        }

        #endregion
        #region Methods

        #region Public methods

        /// <summary>
        /// Cleanup any managed objects.
        /// </summary>
        public void Dispose()
        {
            if (!_bDisposed)
            {
                // The flag is set first so a second call, including the one from the finalizer,
                // skips the disposal.
                _bDisposed = true;

                // Dispose dataset
                _DataSet.Dispose();
                _DataSet = null;
            }
        }


        /// <summary>
        /// Check if class instance has been disposed and if this is the case throw an exception.
        /// </summary>
        private void checkDisposedStateThrowException()
        {
            if (_bDisposed)
            {
                throw new ObjectDisposedException(ToString());
            }
        }

        /// <summary>
        /// Add print data (root menu and submenus with all parameters) to the print data set.
        /// </summary>
        /// <param name="rootMenu">Root menu to print.</param>
        /// <param name="arrSubmenus">List of submenus.</param>
        /// <param name="bHeaderMenu">True if root menu of menu is a header menu.</param>
        /// <param name="strRootMenuId">Return parameter that receives the Id of root menu.</param>
        /// <returns>True if menu / parameter data could be converted and added without error.</returns>
        public bool AddPrintData(COutputMenu rootMenu, COutputItem[] arrSubmenus, bool bHeaderMenu, ref string strRootMenuId)
        {
            bool bResult = false;

            // A root row is written only for a non-header call with no root Id yet. Passing back
            // the Id from an earlier call appends further menus under the same root. Header calls
            // never write a root row and pass strRootMenuId on unchanged as the parent Id.
            if (
                (bHeaderMenu == false) &&
                (strRootMenuId == string.Empty)
                )
            {
                bResult = addRootMenu(rootMenu, out strRootMenuId);
            }
            else
            {
                bResult = true;
            }

            if (bResult == true)
            {
                // A null or empty submenu list counts as failure, even when a root row has just
                // been written.
                if (
                    (arrSubmenus != null) &&
                    (arrSubmenus.GetLength(0) > 0)
                    )
                {
                    foreach (COutputItem item in arrSubmenus)
                    {
                        // Top-level items that are not menus, such as loose parameters, are
                        // skipped.
                        if (item is COutputMenu)
                        {
                            COutputMenu submenu = (COutputMenu)item;

                            // Top-level submenus start with an empty path, so their own label
                            // becomes the first path segment.
                            bResult = addMenuRecursive(strRootMenuId, submenu, string.Empty, bHeaderMenu);

                            if (bResult == false)
                            {
                                // Error. Do not try to continue.
                                break;
                            }
                        }
                    }
                }
                else
                {
                    bResult = false;
                }
            }

            return bResult;
        }

        /// <summary>
        /// Serialize report dataset to XML
        /// </summary>
        /// <param name="strXmlDataset">Return parameter. Will be set to data as XML string.</param>
        /// <param name="strXmlDatasetSchema">Return parameter. Will be set to the XML schema of the data.</param>
        /// <returns>True if return data could be computed without error.</returns>
        public bool GetSerializedData(out string strXmlDataset, out string strXmlDatasetSchema)
        {
            bool bResult = false;

            // Both outputs start empty so a failed call never leaves them unassigned. If only the
            // schema step throws, strXmlDataset still holds the data, so check the return value.
            strXmlDataset = string.Empty;
            strXmlDatasetSchema = string.Empty;

            // After Dispose the data set is gone, so the method returns false with both strings
            // empty.
            if (_DataSet != null)
            {
                try
                {
                    strXmlDataset = _DataSet.GetXml();
                    strXmlDatasetSchema = _DataSet.GetXmlSchema();

                    bResult = true;
                }
                catch
                {
                }
            }

            return bResult;
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Initialize dataset with its tables
        /// (RootMenu, Menu, Parameter, HeaderParameter and HeaderLabels).
        /// </summary>
        private void initDataset()
        {
            DataTable rootMenu = null;
            DataTable menu = null;
            DataTable parameter = null;
            DataTable headerParameter = null;
            DataTable headerLabels = null;

            // Create dataset.
            _DataSet = new DataSet();

            // Create root menu table.
            rootMenu = _DataSet.Tables.Add("RootMenu");
            // All columns are strings, Ids included. Rows link only by matching Id text, e.g.
            // Menu.ParentId to RootMenu.Id and Parameter.MenuId to Menu.Id.
            rootMenu.Columns.Add("Id", typeof(System.String));
            rootMenu.Columns.Add("Text", typeof(System.String));

            // Create menu table.
            menu = _DataSet.Tables.Add("Menu");
            menu.Columns.Add("Id", typeof(System.String));
            menu.Columns.Add("ParentId", typeof(System.String));
            menu.Columns.Add("Text", typeof(System.String));
            menu.Columns.Add("FullPath", typeof(System.String));

            // Create parameter table.
            parameter = _DataSet.Tables.Add("Parameter");
            parameter.Columns.Add("Id", typeof(System.String));
            parameter.Columns.Add("MenuId", typeof(System.String));
            parameter.Columns.Add("Text", typeof(System.String));
            parameter.Columns.Add("Value", typeof(System.String));
            parameter.Columns.Add("Unit", typeof(System.String));
            parameter.Columns.Add("Active", typeof(System.String));

            // Create header parameter table.
            headerParameter = _DataSet.Tables.Add("HeaderParameter");
            headerParameter.Columns.Add("Id", typeof(System.String));
            headerParameter.Columns.Add("MenuId", typeof(System.String));
            // Both header tables take their column names from the same six entries of
            // _csHeaderElementLabels, so the label row and each value row line up by column name;
            // that array needs at least six entries.
            headerParameter.Columns.Add(CParameterReader._csHeaderElementLabels[0], typeof(System.String));
            headerParameter.Columns.Add(CParameterReader._csHeaderElementLabels[1], typeof(System.String));
            headerParameter.Columns.Add(CParameterReader._csHeaderElementLabels[2], typeof(System.String));
            headerParameter.Columns.Add(CParameterReader._csHeaderElementLabels[3], typeof(System.String));
            headerParameter.Columns.Add(CParameterReader._csHeaderElementLabels[4], typeof(System.String));
            headerParameter.Columns.Add(CParameterReader._csHeaderElementLabels[5], typeof(System.String));

            // Create header labels
            headerLabels = _DataSet.Tables.Add("HeaderLabels");
            headerLabels.Columns.Add(CParameterReader._csHeaderElementLabels[0], typeof(System.String));
            headerLabels.Columns.Add(CParameterReader._csHeaderElementLabels[1], typeof(System.String));
            headerLabels.Columns.Add(CParameterReader._csHeaderElementLabels[2], typeof(System.String));
            headerLabels.Columns.Add(CParameterReader._csHeaderElementLabels[3], typeof(System.String));
            headerLabels.Columns.Add(CParameterReader._csHeaderElementLabels[4], typeof(System.String));
            headerLabels.Columns.Add(CParameterReader._csHeaderElementLabels[5], typeof(System.String));

            // HeaderLabels always holds exactly this one row, filled with localized texts at
            // construction; a later change of language does not reach it.
            DataRow row = headerLabels.NewRow();

            row[CParameterReader._csHeaderElementLabels[0]] = LocHelper.GetString("Label.Device");
            row[CParameterReader._csHeaderElementLabels[1]] = LocHelper.GetString("Label.Tag");
            row[CParameterReader._csHeaderElementLabels[2]] = LocHelper.GetString("Label.Address");
            row[CParameterReader._csHeaderElementLabels[3]] = LocHelper.GetString("Label.Bus");
            row[CParameterReader._csHeaderElementLabels[4]] = LocHelper.GetString("Label.State");
            row[CParameterReader._csHeaderElementLabels[5]] = LocHelper.GetString("Label.SerialNumber");

            headerLabels.Rows.Add(row);
        }


        /// <summary>
        /// Recursively add menu to dataset and enumerate all child parameters.
        /// </summary>
        /// <param name="ParentMenuId">Id of parent menu.</param>
        /// <param name="menu">Data of menu to be added.</param>
        /// <param name="strFullMenuPath">Node path in menu hierarchy.</param>
        /// <param name="bHeaderMenu">True if menu is a header menu.</param>
        /// <returns>Returns true if menu and child parameters have been added without error.</returns>
        private bool addMenuRecursive(string ParentMenuId, COutputMenu menu, string strFullMenuPath, bool bHeaderMenu)
        {
            bool bResult = false;

            string strMenuId = string.Empty;
            string strSubmenuId = string.Empty;

            // Paths join labels with " / ", e.g. "Setup" for a top-level submenu and "Setup /
            // Display" for the submenu below it.
            if (strFullMenuPath != string.Empty)
            {
                strFullMenuPath += " / ";
                strFullMenuPath += menu.LabelText;
            }
            else
            {
                strFullMenuPath = menu.LabelText;
            }

            if (bHeaderMenu == false)
            {
                bResult = addMenu(ParentMenuId, strFullMenuPath, menu, out strMenuId);
            }
            else
            {
                // Header menus get no Menu row; their values are stored under the parent Id
                // instead.
                strMenuId = ParentMenuId;
                bResult = true;
            }

            if (
                (bResult == true) &&
                (menu.HasChildren == true)
                )
            {
                // In header mode the children are not walked: nested submenus are not visited and
                // the first six children become one HeaderParameter row. A header menu without
                // children writes no row and still returns true.
                if (bHeaderMenu == false)
                {
                    foreach (COutputItem o in menu.Children)
                    {
                        if (o is COutputMenu)
                        {
                            // Submenus receive this menu's ParentMenuId rather than strMenuId, so
                            // their rows share the same parent and nesting shows only in FullPath.
                            bResult = addMenuRecursive(
                                                        ParentMenuId,
                                                        (COutputMenu)o,
                                                        strFullMenuPath,
                                                        bHeaderMenu);
                        }

                        if (o is COutputParameter)
                        {
                            COutputParameter param = o as COutputParameter;

                            // strMenuId is empty only when addMenu skipped a menu without
                            // parameters, and such a menu has no parameter children, so every
                            // Parameter row refers to a Menu row that was written.
                            bResult = addParameter(
                                                    strMenuId,
                                                    param,
                                                    out strSubmenuId);
                        }

                        // No over work after an error has occured.
                        if (bResult == false)
                        {
                            break;
                        }
                    }
                }
                else
                {
                    // We get a fixed number of application dependend properties (COutputParameter!)
                    bResult = addHeaderParameters(
                                        strMenuId,
                                        menu.Children,
                                        out strSubmenuId);
                }
            }

            return bResult;
        }


        /// <summary>
        /// Add menu data to table "RootMenu"
        /// </summary>
        /// <param name="menu">Menu data to be added</param>
        /// <returns>Return true if menu data has been added without error. Returns false if error has occurred.</returns>
        private bool addRootMenu(COutputMenu menu, out string Id)
        {
            bool bResult = false;
            DataTable table = null;
            DataRow row = null;

            Id = string.Empty;

            table = _DataSet.Tables["RootMenu"];
            if (table != null)
            {
                // A new GUID per row keeps Ids unique without a counter. Ids differ on every run,
                // so they serve only as links inside one data set.
                Id = System.Guid.NewGuid().ToString();

                row = table.NewRow();

                row["Text"] = menu.LabelText;
                row["Id"] = Id;

                // A failed insert returns false while Id already holds the new GUID; AddPrintData
                // then stops without adding menus.
                try
                {
                    table.Rows.Add(row);
                    bResult = true;
                }
                catch
                {
                }
            }

            return bResult;
        }


        /// <summary>
        /// Add menu data to table "Menu"
        /// </summary>
        /// <param name="menu">Menu data to be added.</param>
        /// <returns>Return true if menu data has been added without error. Returns false if error has occurred.</returns>
        private bool addMenu(string ParentMenuId, string strFullMenuPath, COutputMenu menu, out string Id)
        {
            bool bResult = false;
            DataTable table = null;
            DataRow row = null;
            string strText = menu.LabelText;

            Id = string.Empty;

            // Only direct parameter children count: a menu holding just submenus gets no row, and
            // true is returned with an empty Id.
            if (hasParameters(menu))
            {
                table = _DataSet.Tables["Menu"];
                if (table != null)
                {
                    Id = System.Guid.NewGuid().ToString();

                    row = table.NewRow();
                    row["Text"] = strText;
                    row["Id"] = Id;
                    row["ParentId"] = ParentMenuId;
                    row["FullPath"] = strFullMenuPath;

                    try
                    {
                        table.Rows.Add(row);
                        bResult = true;
                    }
                    catch
                    {
                    }
                }
            }
            else
            {
                // Ignore menus without parameters.
                bResult = true;
            }

            return bResult;
        }


        /// <summary>
        /// Check if menu has at least one child element of type COutputParameter
        /// </summary>
        /// <param name="menu">Check if menu has parameters.</param>
        /// <returns>Return true if menu owns at least one child parameter. Otherwise returns false.</returns>
        private bool hasParameters(COutputMenu menu)
        {
            bool bResult = false;

            if (menu.HasChildren == true)
            {
                foreach (COutputItem item in menu.Children)
                {
                    if (item is COutputParameter)
                    {
                        bResult = true;
                        break;
                    }
                }
            }

            return bResult;
        }


        /// <summary>
        /// Add parameter data to table "Parameter"
        /// </summary>
        /// <param name="parameter">Parameter data to be added.</param>
        /// <returns>Return true if parameter data has been added without error. Returns false if error has occurred.</returns>
        private bool addParameter(string ParentMenuId, COutputParameter parameter, out string Id)
        {
            bool bResult = false;
            DataTable table = null;
            DataRow row = null;

            string strText = parameter.LabelText;
            string strValue = parameter.ValueText;
            string strUnit = parameter.UnitText;

            Id = string.Empty;

            table = _DataSet.Tables["Parameter"];
            if (table != null)
            {
                Id = System.Guid.NewGuid().ToString();

                row = table.NewRow();
                row["Text"] = strText;
                row["Unit"] = strUnit;
                row["Value"] = strValue;
                row["Id"] = Id;
                row["MenuId"] = ParentMenuId;

                // The active texts are read when each row is written, so LabelActive and
                // LabelNotActive must be set before adding print data to take effect.
                if (parameter.Active == true)
                {
                    row["Active"] = _strActiveText;
                }
                else
                {
                    row["Active"] = _strNotActiveText;
                }

                try
                {
                    table.Rows.Add(row);
                    bResult = true;
                }
                catch
                {
                }
            }

            return bResult;
        }


        /// <summary>
        /// Add header parameter data to table "HeaderParameter".
        /// </summary>
        /// <param name="parameters">Parameter data to be added.</param>
        /// <returns>
        ///		Return true if parameter data has been added without error. 
        ///		Returns false if error has occurred.
        /// </returns>
        private bool addHeaderParameters(string ParentMenuId, COutputItem[] parameters, out string Id)
        {
            bool bResult = false;
            DataTable table = null;
            DataRow row = null;

            Id = string.Empty;

            table = _DataSet.Tables["HeaderParameter"];
            if (table != null)
            {
                string strValue = string.Empty;

                Id = System.Guid.NewGuid().ToString();

                row = table.NewRow();


                // Exactly six header values are taken in order. Fewer children leave the remaining
                // columns DBNull, and further children are ignored. Each of the first six must be
                // a COutputParameter, or the cast throws outside the try block.
                for (int i = 0; i < 6; i++)
                {
                    if (parameters.Length > i)
                    {
                        strValue = ((COutputParameter)parameters[i]).ValueText;
                        row[CParameterReader._csHeaderElementLabels[i]] = strValue;
                    }
                }

                row["Id"] = Id;

                row["MenuId"] = ParentMenuId;

                try
                {
                    table.Rows.Add(row);
                    bResult = true;
                }
                catch
                {
                }
            }

            return bResult;
        }

        #endregion
        #endregion

        #region Properties

        /// <summary>
        /// Get/Set label not active text.
        /// </summary>
        public string LabelNotActive
        {
            get
            {
                return _strNotActiveText;
            }

            set
            {
                _strNotActiveText = value;
            }
        }


        /// <summary>
        /// Get/Set label active text.
        /// </summary>
        public string LabelActive
        {
            get
            {
                return _strActiveText;
            }
            set
            {
                _strActiveText = value;
            }
        }

        #endregion
    }
}
