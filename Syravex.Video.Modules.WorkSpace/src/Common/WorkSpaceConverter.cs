/*
 * Imports a workspace from UserProfile.xml in the review files folder. Convert proceeds only when
 * IsConvertionNeeded returns true; it then reads the first child of the Views element and hands a
 * new WorkSpaceData with that name to SaveWorkSpace on the WorkItem's WorkspaceModuleController.
 * ParseWorkspace walks each layout's monitors, picks a handler by camera mode and places content
 * with GetCell, which turns the last two digits of a monitor ID into cell coordinates adjusted by
 * the layout name that ParseWorksPaceLayoutViewName infers from node counts.
 */
using System;
using System.Linq;
using System.Xml;
using System.Windows.Forms;
using System.Diagnostics;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;

using Microsoft.Practices.CompositeUI;

namespace Syravex.Video.Modules.WorkSpace.Common
{
    public class WorkSpaceConverter
    {
        #region members
        private WorkItem m_WorkItem;

        private XmlDocument m_Document = new XmlDocument();
        #endregion                                           
        #region ctor
        public WorkSpaceConverter(WorkItem workItem)
        {
            m_WorkItem = workItem;
        }
        #endregion

        #region interface

        public bool Convert()
        {
            if (IsConvertionNeeded())
            {
                try
                {
                    // A missing file, a missing Views element or Name attribute, or a WorkItem of
                    // the wrong type all throw inside this block; the catch shows a localized
                    // error box, logs the exception, and Convert returns false.
                    m_Document.Load(ReviewHelper.Instance.ReviewFilesFolder + "\\UserProfile.xml");
                    XmlNode node = m_Document.GetElementsByTagName("Views")[0];

                    // Returns true right after saving the first child, so later children of Views
                    // are not converted.
                    foreach (XmlNode child in node)
                    {
                        string workSpaceName = child.Attributes["Name"].Value;

                        string layoutName = ParseWorksPaceLayoutViewName(child);

                        // workspace data
                        WorkSpaceData wData = new WorkSpaceData();
                        wData.WorkSpaceName = workSpaceName;
                        
                        SerializedContent cont = ParseWorkspace(child, wData);
                        // The as-cast yields null for a WorkItem that is not a ControlledWorkItem
                        // of this controller type, and reading Controller then throws into the
                        // catch.
                        WorkspaceModuleController controller = (m_WorkItem as ControlledWorkItem<WorkspaceModuleController>).Controller;

                        controller.SaveWorkSpace(wData);

                        return true;
                    }
                }
                catch (Exception ex)
                {
                    ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Failed to import workspaces."),
                                                         MessageBoxButtons.OK, MessageBoxIcon.Error);
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                }
            }
            return false;
        }

        private bool IsConvertionNeeded()
        {

            return false;
        }

        private SerializedContent ParseWorkspace(XmlNode node, WorkSpaceData wData)
        {
            string workSpaceName = node.Attributes["Name"].Value;
            string workSpaceLayoutViewName = ParseWorksPaceLayoutViewName(node);
            SerializedContent cont = null;
            // Expected shape: the workspace node's first child lists layout nodes, each layout's
            // first child lists monitor nodes, and a monitor's third child holds
            // VideoControlParameters.
            foreach (XmlNode layoutNode in node.FirstChild.ChildNodes)
            {
                foreach (XmlNode monitor in layoutNode.FirstChild.ChildNodes)
                {
                    // ChildNodes[2] is null when a monitor has fewer than three children, so such
                    // a monitor throws here.
                    if (monitor.ChildNodes[2].ChildNodes.Count > 0)
                    {
                        XmlElement x = monitor.ChildNodes[2]["VideoControlParameters"];
                        XmlElement mode = x["CameraMode"];

                        // Other modes are skipped; each handled monitor overwrites cont, so the
                        // result is the last handled monitor's content, or null if none was
                        // handled.
                        if (mode.InnerText == "Live")
                        {
                            cont = HandleLive(x, workSpaceName, workSpaceLayoutViewName, GetCell(workSpaceLayoutViewName, monitor.Attributes["ID"].Value));
                        }
                        else if (mode.InnerText == "Query" || mode.InnerText == "ScheduledRestore")
                        {
                            cont = HandleRecorded(x, workSpaceName, workSpaceLayoutViewName, GetCell(workSpaceLayoutViewName, monitor.Attributes["ID"].Value));
                        }
                        else if (mode.InnerText == "Tour")
                        {
                            cont = HandleTour(x, workSpaceName, workSpaceLayoutViewName, GetCell(workSpaceLayoutViewName, monitor.Attributes["ID"].Value));
                        }
                    }
                }
            }
            return cont;
        }

        private SerializedContent HandleLive(XmlElement node, string workSpaceName, string workSpaceLayoutViewName, Cell cell)
        {
            string id = node["CameraID"].InnerText;
            string name = node["CameraName"].InnerText;

            // Live content covers the full DateTime range, from MinValue to MaxValue, at the
            // cell's X and Y.
            SerializedContent sc = new SerializedContent("DisplayLiveCamera", id,
                                                         DateTime.MinValue,
                                                         DateTime.MaxValue, name) { X = cell.X, Y = cell.Y};
            return sc;
        }

        private SerializedContent HandleTour(XmlElement node, string workSpaceName, string workSpaceLayoutViewName, Cell cell)
        {
            string id = node["CameraID"].InnerText;
            string name = node["CameraName"].InnerText;

            // Same shape as live content but with the DisplayTour type name.
            SerializedContent sc = new SerializedContent("DisplayTour", id,
                                                         DateTime.MinValue,
                                                         DateTime.MaxValue, name) { X = cell.X, Y = cell.Y };
            return sc;
        }

        private SerializedContent HandleRecorded(XmlElement node, string workSpaceName, string workSpaceLayoutViewName, Cell cell)
        {
            string id = node["CameraID"].InnerText;
            string name = node["CameraName"].InnerText;
            // DateTime.Parse uses the current culture; text it cannot read throws and ends in
            // Convert's catch.
            DateTime startArchive = DateTime.Parse(node["CameraStartTime"].InnerText);
            DateTime endArchive = DateTime.Parse(node["CameraEndTime"].InnerText);

            SerializedContent sc = new SerializedContent("DisplayRecordedCamera", id,
                                                         startArchive, endArchive, name) { X = cell.X, Y = cell.Y };
            return sc;
        }

        private Cell GetCell(string layoutName, string id)
        {
            int x, y;

            // The last two characters of the monitor ID are read as single digits, the first as x
            // and the second as y; an ID shorter than two characters or a non-digit there throws.
            char temp = id.Substring(id.Length - 2)[0];
            x = System.Convert.ToInt32(temp.ToString());
            y = System.Convert.ToInt32(id.Substring(id.Length - 2)[1].ToString());

            // Examples: in "4x4", an ID ending "32" gives (2, 2); in "2x2", "01" gives (0, 0); in
            // "1x5", "21" gives (2, 2), "11" gives (0, 0), "12" gives (2, 0) and "31" gives (1,
            // 2); other layout names keep the raw digits.
            if (layoutName == "4x4")
            {
                x = x - 1;
            }
            else if (layoutName == "2x2")
            {
                if (x == 0)
                {
                    y = y - 1;
                }
            }
            else if (layoutName == "1x5")
            {
                if (x == 2)
                {
                    y = y + 1;
                }
                else if (x == 1 && y == 1)
                {
                    x = 0;
                    y = 0;
                }
                else if (x == 1 && y == 2)
                {
                    x = 2;
                    y = 0;
                }
                else if (x == 3)
                {
                    x = y;
                    y = 2;
                }
            }

            return new Cell(x, y, null);
        }

        private string ParseWorksPaceLayoutViewName(XmlNode node)
        {
            // The layout is inferred from the number of layout nodes: 1 is "1x1", 2 is "2x2", 4 is
            // "4x4", and 3 is "3x3" when the first layout has three monitors and "1x5" otherwise.
            switch (node.FirstChild.ChildNodes.Count)
            {
                case 1:
                    return "1x1";
                case 2:
                    return "2x2";
                case 4:
                    return "4x4";
                case 3:
                    if (node.FirstChild.FirstChild.FirstChild.ChildNodes.Count == 3)
                    {
                        return "3x3";
                    }
                    else
                    {
                       return "1x5";
                    }
                default:
                    // Any other count gives null, which matches no branch in GetCell.
                    return null;
            }
        }
        #endregion
    }
}
