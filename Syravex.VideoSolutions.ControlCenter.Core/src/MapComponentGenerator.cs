/*
 * Builds a two-branch security-component tree of maps. It loads the map list by building through a
 * MapItem bound to the connector's site, then puts each row under either a top-level or a
 * sub-level folder node. Both folders sit beneath a root whose own name is "dummy". Returns null
 * when no maps load or when an exception is published.
 */
using System;
using Syravex.VideoSolutions.Collections;
using Syravex.VideoSolutions.Diagnostics.Logging;
using Syravex.Video.Data.TypedDataSet;
using Syravex.VideoSolutions.ControlCenter.Shared;
using Syravex.VideoSolutions.ControlCenter.Workspaces;

namespace Syravex.VideoSolutions.ControlCenter.Core
{
    public class MapComponentGenerator : ISecurityComponentsGenerator
    {
		private static IExtendedLog m_logger = GlobalLogManager.GetClassLogger();

        public MapComponentGenerator()
        {
        }

        public Node<ISecurityComponent> GetComponents()
        {
            Node<ISecurityComponent> root = null;
            try
            {
                MapConsumer.Map.MapItem mi = new MapConsumer.Map.MapItem(NextivaSDKConnector.NextivaSite);                
                MapLsDS.MapLsDataTable maps = mi.LoadByBuilding();

                if(maps!= null && maps.Count > 0)
                {
                    // The root and both folders get id -1, so their Id is empty. Both folders are
                    // added even when every row falls into only one of them.
                    root = new Node<ISecurityComponent>(new MapComponent(-1, "dummy"));
                    Node<ISecurityComponent> top = new Node<ISecurityComponent>(new MapComponent(-1, AssemblyStrings.UserInterface.TopLevelMaps));
                    Node<ISecurityComponent> sub = new Node<ISecurityComponent>(new MapComponent(-1, AssemblyStrings.UserInterface.SubLevelMaps));
                    root.Children.Add(top);
                    root.Children.Add(sub);
                    foreach(MapLsDS.MapLsRow row in maps.Rows)
                    {
                        // A row goes under the top-level folder when bTOPLEVEL converts to true,
                        // otherwise under sub-level. A value Convert.ToBoolean cannot handle
                        // throws, and the exception is published below.
                        if (System.Convert.ToBoolean(row.bTOPLEVEL))
                        {
                            top.Children.Add(new Node<ISecurityComponent>(new MapComponent(row.pkcIMGID,row.sIMGNAME)));
                        }
                        else
                        {
                            sub.Children.Add(new Node<ISecurityComponent>(new MapComponent(row.pkcIMGID,row.sIMGNAME)));
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // A failure partway through the rows returns the partly filled root instead of
                // null.
                UIExceptionManager.PublishNow(this, exception);
            }

            return root;
        }
    }
}
