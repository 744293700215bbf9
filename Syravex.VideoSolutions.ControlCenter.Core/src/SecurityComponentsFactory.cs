/*
 * Maps privilege GUIDs to generators that build trees of security components. Generators are
 * registered once per GUID, then looked up by the GUID's string form. Keys are upper-cased on both
 * sides so that lookups ignore case.
 */
using System;
using System.Collections.Generic;
using Syravex.VideoSolutions.Diagnostics.Logging;
using Syravex.VideoSolutions.Collections;

namespace Syravex.VideoSolutions.ControlCenter.Core
{
	public class SecurityComponentsFactory
	{
		#region Fields
		static IExtendedLog m_logger = GlobalLogManager.GetClassLogger();

		static SecurityComponentsFactory m_instance = null;

		Dictionary<string, ISecurityComponentsGenerator> m_generators = new Dictionary<string, ISecurityComponentsGenerator>();
		#endregion

		#region Methods
		/// <summary>
		/// The first object constructed becomes the shared instance, and later objects keep their
		/// own empty generator maps.
		/// </summary>
		public SecurityComponentsFactory()
		{
			if (m_instance == null)
				m_instance = this;
		}

		public SecurityComponentsFactory Instance()
		{
			if (m_instance == null)
				m_instance = new SecurityComponentsFactory();
			return m_instance;
		}

		public void RegisterGenerator(Guid privilegeGuid, ISecurityComponentsGenerator generator)
		{
			// Guid.ToString yields lowercase hex, so upper-casing lets GetComponents match a
			// caller's string in either case.
			string key = privilegeGuid.ToString().ToUpper();
			// A duplicate GUID keeps the first generator, and the later one is only logged.
			if (!m_generators.ContainsKey(key))
				m_generators.Add(key, generator);
			else
				m_logger.Error(string.Format("Generator already registered for guid '{0}'. New one is rejected.", privilegeGuid));
		}
		
		public Node<ISecurityComponent> GetComponents(string privilegeGuid)
		{
			string key = privilegeGuid == null ? null : privilegeGuid.ToUpper();
			if (m_generators.ContainsKey(key))
			{
				ISecurityComponentsGenerator generator = m_generators[key];
				return generator.GetComponents();
			}
			else
				m_logger.Error(string.Format("No generator registered for guid '{0}'.", privilegeGuid));

			// This is reached only when no generator is registered for the GUID, so callers must
			// handle a null tree.
			return null;
		}
		#endregion
	}
}
