using System;
using System.Collections.Generic;

namespace Syravex.VideoSolutions.Business.Services.Common.AlarmManagement
{
    /// <summary>A kind of scenario template.</summary>
    [Serializable]
    public class ScenarioTemplateType
    {
        /// <summary>The kind's ID.</summary>
        public int ID { get; set; }

        /// <summary>The kind's name.</summary>
        public string Name { get; set; }
    }

    /// <summary>The custom description of an event source.</summary>
    [Serializable]
    public class SourceLabel
    {
        /// <summary>The source's ID.</summary>
        public int SourceId { get; set; }

        /// <summary>The description.</summary>
        public string Label { get; set; }
    }

    /// <summary>A type of event that triggers scenarios.</summary>
    [Serializable]
    public class EventType
    {
        /// <summary>The type's ID.</summary>
        public int ID { get; set; }

        /// <summary>The type's name.</summary>
        public string Name { get; set; }

        /// <summary>True for the system's own types (false for custom ones).</summary>
        public bool IsBuiltin { get; set; }
    }

    /// <summary>A category of event types, with its sub-categories.</summary>
    [Serializable]
    public class EventCategory
    {
        /// <summary>The sub-categories.</summary>
        private List<EventCategory> m_children = new List<EventCategory>();

        /// <summary>The sub-categories.</summary>
        public List<EventCategory> Children { get { return m_children; } set { m_children = value; } }

        /// <summary>The event types of the category.</summary>
        private List<EventType> m_eventTypes = new List<EventType>();

        /// <summary>The event types of the category.</summary>
        public List<EventType> EventTypes { get { return m_eventTypes; } set { m_eventTypes = value; } }

        /// <summary>The category's name.</summary>
        public string LocalizedName { get; set; }

        /// <summary>True for the category of custom event types.</summary>
        public bool IsCustom { get; set; }
    }

    /// <summary>The outcome of saving a custom event type.</summary>
    [Serializable]
    public class EventTypeSaveResult
    {
        /// <summary>The event type as saved.</summary>
        public EventType EventType { get; set; }

        /// <summary>The names of the scenarios the change affects.</summary>
        public string[] ScenariosImpacted { get; set; }
    }

    /// <summary>The kinds of event source.</summary>
    public enum EventSourceTypeIDs
    {
        /// <summary>An alarm input.</summary>
        Alarm = 1,
        /// <summary>An application, through the SDK.</summary>
        ApplicationSDK = 2,
    }

    /// <summary>What procedures and their categories have: an ID and a name.</summary>
    [Serializable]
    public abstract class AlarmProcedureBase
    {
        /// <summary>The ID.</summary>
        public int Id { get; set; }

        /// <summary>The name.</summary>
        public string Name { get; set; }
    }

    /// <summary>A procedure an operator follows for an alarm.</summary>
    [Serializable]
    public class AlarmProcedure : AlarmProcedureBase
    {
        /// <summary>The procedure's text.</summary>
        public string Text { get; set; }
    }

    /// <summary>A category of alarm procedures.</summary>
    [Serializable]
    public class AlarmProcedureCategory : AlarmProcedureBase
    {
        /// <summary>The procedures, by ID.</summary>
        private Dictionary<int, AlarmProcedure> m_procedures = new Dictionary<int, AlarmProcedure>();

        /// <summary>The procedures, by ID.</summary>
        public Dictionary<int, AlarmProcedure> Procedures { get { return m_procedures; } set { m_procedures = value; } }
    }

    /// <summary>The alarm procedures and their categories, and those deleted since they were read.</summary>
    [Serializable]
    public class AlarmProcedureAndCategoryContainer
    {
        private readonly Dictionary<int, AlarmProcedure> m_procedures = new Dictionary<int, AlarmProcedure>();
        private readonly Dictionary<int, AlarmProcedureCategory> m_categories = new Dictionary<int, AlarmProcedureCategory>();
        private readonly List<AlarmProcedure> m_deletedProcedures = new List<AlarmProcedure>();
        private readonly List<AlarmProcedureCategory> m_deletedCategories = new List<AlarmProcedureCategory>();

        /// <summary>The procedures, by ID.</summary>
        public Dictionary<int, AlarmProcedure> Procedures { get { return m_procedures; } }

        /// <summary>The categories, by ID.</summary>
        public Dictionary<int, AlarmProcedureCategory> Categories { get { return m_categories; } }

        /// <summary>The procedures deleted since they were read.</summary>
        public List<AlarmProcedure> DeletedProcedures { get { return m_deletedProcedures; } }

        /// <summary>The categories deleted since they were read.</summary>
        public List<AlarmProcedureCategory> DeletedCategories { get { return m_deletedCategories; } }

        /// <summary>An ID no procedure or category has: one more than the highest.</summary>
        public int NextId()
        {
            int max = 0;
            foreach (int id in m_procedures.Keys) max = Math.Max(max, id);
            foreach (int id in m_categories.Keys) max = Math.Max(max, id);
            return max + 1;
        }
    }
}
