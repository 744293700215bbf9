using System;
using System.Collections;

namespace Syravex.VideoSolutions
{
    /// <summary>
    /// Base of the generators an agent hosts: a generator finds or makes services of one kind
    /// (an adaptor's devices, a directory's users...) and registers them with the agent. The agent
    /// creates the generator, gives it its profile, hands it its start-up parameters through
    /// <see cref="Initialize"/>, starts it with itself (<see cref="Start"/>) and stops it when the
    /// agent stops.
    /// </summary>
    public abstract class ServiceGenerator : MarshalByRefObject
    {
        /// <summary>The generator's own profile, as the agent read it.</summary>
        public Profile Profile { get; set; }

        /// <summary>The parameters the generator was started with.</summary>
        protected Hashtable Parameters { get; private set; }

        /// <summary>
        /// Keeps the parameters of the generator's configuration; overrides call the base first.
        /// </summary>
        public virtual void Initialize(Hashtable parameters)
        {
            Parameters = parameters ?? new Hashtable();
        }

        /// <summary>
        /// Makes a service named <paramref name="serviceName"/> under the service
        /// <paramref name="parentID"/>; returns its unique ID.
        /// </summary>
        public abstract string CreateService(string serviceName, string parentID);

        /// <summary>
        /// Starts generating, registering the services with <paramref name="agent"/>; false when
        /// the generator cannot work.
        /// </summary>
        public abstract bool Start(IAgentService agent);

        /// <summary>
        /// Stops generating and takes back the services it registered.
        /// </summary>
        public abstract bool Stop();
    }
}
