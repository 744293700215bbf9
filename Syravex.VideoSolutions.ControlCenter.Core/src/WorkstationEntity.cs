/*
 * Wraps a WorkstationData record as a hierarchical entity: the name, id and computer properties
 * read from and write to that record. Uniqueness checks for a new name or computer name are passed
 * to the UserManager set through Manager, which must be set before either check is called.
 */
using Syravex.VideoSolutions.Business.Services.Common;

namespace Syravex.VideoSolutions.ControlCenter.Core
{
    public class WorkstationEntity : HierarchicalEntity
    {
        #region Fields

        private UserManager m_manager;
        private WorkstationData m_data;

        #endregion Fields

        #region Constructor

        /// <summary>
        /// Starts a new WorkstationData record that holds only the given name.
        /// </summary>
        public WorkstationEntity(string name)
        {
            m_data = new WorkstationData();
            m_data.Name = name;
        }

        public WorkstationEntity(WorkstationData data)
        {
            m_data = data;
        }

        #endregion Constructor

        #region Properties

        #region IHierarchical Members

        /// <summary>
        /// Gives the record's numeric id as a string, while UniqueId gives the same value as an
        /// int.
        /// </summary>
        public override string Id
        {
            get { return m_data.Id.ToString(); }
        }

        public override string Name
        {
            get { return m_data.Name; }
            set { m_data.Name = value; }
        }

        #endregion IHierarchical Members

        /// <summary>
        /// Unique id for an object in the database.
        /// </summary>
        public int UniqueId
        {
            get { return m_data.Id; }
        }

        public string Computer
        {
            get { return m_data.ComputerName; }
            set { m_data.ComputerName = value; }
        }

        internal WorkstationData Data
        {
            get { return m_data; }
            set { m_data = value; }
        }

        #endregion Properties

        #region Methods

        #region IHierarchical Members

        /// <summary>
        /// Checks if the name entered is still unique
        /// </summary>
        /// <param name="newName">the proposed name</param>
        /// <returns>true if the name is unique</returns>
        public override bool CanRenameTo(string newName)
        {
            // The UserManager decides uniqueness and receives this entity so it can compare
            // against the other workstations.
            return m_manager.IsUniqueName(this, newName);
        }

        #endregion IHierarchical Members

        public bool HasUniqueComputer(string newComputerName)
        {
            // Passes the same check for the computer name to the manager.
            return m_manager.IsUniqueComputerName(this, newComputerName);
        }

        internal UserManager Manager
        {
            get { return m_manager; }
            set { m_manager = value; }
        }

        /// <summary>
        /// Returns Name, so a list that shows this object displays the workstation name.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }

        #endregion

    }
}
