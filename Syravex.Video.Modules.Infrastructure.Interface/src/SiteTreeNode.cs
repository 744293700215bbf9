/*
 * A tree node for one site that builds its tooltip from the site's data and keeps a connection
 * status. Each constructor that takes a site calls the private UpdateToolTip after the base
 * constructor has run, so the tooltip reflects the data as it was at construction.
 */
using System;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;

namespace Syravex.Video.Modules.Infrastructure.Interface
{
	/// <summary>
	/// Connection states for a site node; Connected is zero, so a new node reads Connected until
	/// the status is set.
	/// </summary>
	public enum SiteConnectionStatus
	{
		Connected,
		Disconnected,
		Connecting,
		AuthenticationFailed
	}

    public class SiteTreeNode : ReviewTreeNode<IReviewSiteInformation>
	{
        private SiteConnectionStatus m_ConnectionStatus;

        /// <summary>
        /// Builds no tooltip, since there is no site data to read.
        /// </summary>
        public SiteTreeNode()
        {}

		public SiteTreeNode(IReviewSiteInformation item) : base(item)
		{
			UpdateToolTip();
		}

		public SiteTreeNode(IReviewSiteInformation item, string text) : base(item, text)
		{
			UpdateToolTip();
		}

		public SiteTreeNode(string key, IReviewSiteInformation item, string text) : base(key, item, text)
		{
			UpdateToolTip();
		}

		/// <summary>
		/// Builds HelpText either from the site's details, when its version is compatible, or as an
		/// incompatibility notice that includes the site version. Labels are localized and values
		/// are inserted as they are.
		/// </summary>
		private void UpdateToolTip()
		{
			string toolTip = string.Empty;
			if(m_Data.IsVersionCompatible)
			{
                // For example, with an English label, Name "North" and CustomInfo "Lobby" give
                // "Name: North (Lobby)" followed by a newline. The parentheses are skipped when
                // CustomInfo is empty.
                if (!String.IsNullOrEmpty(m_Data.Name))
                {
                    toolTip += ReviewLocalizationManager.Instance.LocalizeString("Name") + ": " + m_Data.Name + " ";
                    if (!String.IsNullOrEmpty(m_Data.CustomInfo))
                        toolTip += "(" + m_Data.CustomInfo + ")";
                    toolTip += System.Environment.NewLine;
                }

                // All address lines and the time zone line sit inside this check, so when Address
                // is null the time zone is left out as well.
                if (m_Data.Address != null)
                {
                    if ((m_Data.Address.Country != null) && (m_Data.Address.Country != String.Empty))
                        toolTip += ReviewLocalizationManager.Instance.LocalizeString("Country") + ": " + m_Data.Address.Country + System.Environment.NewLine;
                    if ((m_Data.Address.StateProvince != null) && (m_Data.Address.StateProvince != String.Empty))
                        toolTip += ReviewLocalizationManager.Instance.LocalizeString("State") + ": " + m_Data.Address.StateProvince + System.Environment.NewLine;
                    if ((m_Data.Address.City != null) && (m_Data.Address.City != String.Empty))
                        toolTip += ReviewLocalizationManager.Instance.LocalizeString("City") + ": " + m_Data.Address.City + System.Environment.NewLine;
                    // Street and postal code share one line, which is added only when both are
                    // non-null and non-empty.
                    if (m_Data.Address.Street != String.Empty && m_Data.Address.ZipPostalCode != String.Empty)
                        if (m_Data.Address.Street != null && m_Data.Address.ZipPostalCode != null)
                            toolTip += ReviewLocalizationManager.Instance.LocalizeString("Address") + ": " + m_Data.Address.Street + " " + m_Data.Address.ZipPostalCode + System.Environment.NewLine;
                    if (m_Data.MasterTimeZone != null)
                        toolTip += ReviewLocalizationManager.Instance.LocalizeString("Time Zone") + ": " + m_Data.MasterTimeZone.DisplayName + System.Environment.NewLine;
                }
			}
			else
			{
				// This replaces the whole text, and m_Data.Version must be non-null for ToString
				// to succeed.
				toolTip = ReviewLocalizationManager.Instance.LocalizeString("Site version is incompatible with Review version.") + System.Environment.NewLine + ReviewLocalizationManager.Instance.LocalizeString("Right-click to launch Review") + " " + m_Data.Version.ToString();
			}

			HelpText = toolTip;
		}

        public SiteConnectionStatus ConnectionStatus
        {
            get { return m_ConnectionStatus; }
            set { m_ConnectionStatus = value; }
        }

    }
}
