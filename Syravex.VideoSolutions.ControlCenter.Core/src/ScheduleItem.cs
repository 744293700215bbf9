namespace Syravex.VideoSolutions.ControlCenter.Core
{
    /// <summary>
    /// Class is used for the mapping between the schedule_id and description
    /// extracted from the schedules.data table     
    /// </summary>
    public class ScheduleItem
    {
        private int m_id;
        private string m_desc;

        public ScheduleItem(int shed_id, string desc)
        {
            m_id = shed_id;
            m_desc = desc;
        }

        /// <summary>
        /// Lists show the description only.
        /// </summary>
        public override string ToString()
        {
            return m_desc;
        }

        /// <summary>
        /// Equality and hash use only Id, so two items with the same id but different descriptions
        /// count as the same item in lists and lookups.
        /// </summary>
        public override bool Equals(object obj)
        {
            ScheduleItem p = obj as ScheduleItem;
            if (p == null)
                return false;
            return (m_id == p.Id);
        }

        public override int GetHashCode()
        {
            return m_id.GetHashCode();
        }

        public int Id { get { return m_id; } }
        public string Description { get { return m_desc; } }

    }

}
