/*
 * Base class for named jobs that have an owner. Execute sets Started, runs the subclass's
 * DoExecute, then sets Terminated. SameAs treats two jobs as the same when their names match,
 * whatever their owner or type.
 */
using Syravex.VideoSolutions.ControlCenter.UI.Framework.Common;

namespace Syravex.VideoSolutions.ControlCenter.Core
{
	public abstract class Job : IJob
	{
		private string m_name;
		private string m_owner;
		private bool m_started;
		private bool m_terminated;
		
		public string Owner
		{
			get { return m_owner; }
			set { m_owner = value; }
		}

		public string Name
		{
			get { return m_name; }
		}

		public bool Started
		{
			get { return m_started; }
		}

		public bool Terminated
		{
			get { return m_terminated; }
		}
		
		public Job(string name, string owner)
		{
			m_name = name;
			m_owner = owner;
		}

		public bool SameAs(IJob job)
		{
			return (job.Name == m_name);
		}

		public void Execute()
		{
			m_started = true;
			DoExecute();
			// This stays false if DoExecute throws, so a job that is Started but not Terminated is
			// one whose run did not return normally.
			m_terminated = true;
		}
		
		protected abstract void DoExecute();
	}
}
