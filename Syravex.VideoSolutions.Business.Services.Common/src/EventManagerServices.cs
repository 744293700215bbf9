using System;
using System.Collections.Generic;
using Syravex.VideoSolutions.Business.Services.Common.AlarmManagement;

namespace Syravex.VideoSolutions.Business.Services.Common
{
    /// <summary>What every response to an alarm has: an ID and a name.</summary>
    [Serializable]
    public class BaseResponse
    {
        /// <summary>The response's ID (null until saved).</summary>
        public int? ID { get; set; }

        /// <summary>The response's name.</summary>
        public string Name { get; set; }
    }

    /// <summary>A response to an alarm.</summary>
    [Serializable]
    public class AlarmResponse : BaseResponse
    {
    }

    /// <summary>An alarm scenario: what triggers it, and how the system responds.</summary>
    [Serializable]
    public class Scenario
    {
        /// <summary>The scenario's ID.</summary>
        public int ID { get; set; }

        /// <summary>The scenario's name.</summary>
        public string Name { get; set; }

        /// <summary>True when the scenario runs.</summary>
        public bool IsActive { get; set; }
    }

    /// <summary>A workstation that alarms can be sent to.</summary>
    [Serializable]
    public class WorkstationData
    {
        /// <summary>The workstation's ID (0 until saved).</summary>
        public int Id { get; set; }

        /// <summary>The workstation's name.</summary>
        public string Name { get; set; }

        /// <summary>The name of the computer it runs on.</summary>
        public string ComputerName { get; set; }
    }

    /// <summary>A filter of a recipient group: which alarms, from which sites, at which priority and escalation level, reach the group.</summary>
    [Serializable]
    public class RecipientGroupFilterData
    {
        /// <summary>A filter without values.</summary>
        public RecipientGroupFilterData()
        {
        }

        /// <summary>A new filter of that name.</summary>
        public RecipientGroupFilterData(string name)
        {
            Name = name;
        }

        /// <summary>The IDs of this site's alarm responses.</summary>
        private List<int> m_localAlarmNames = new List<int>();

        /// <summary>The IDs of this site's alarm responses.</summary>
        public List<int> LocalAlarmNames { get { return m_localAlarmNames; } set { m_localAlarmNames = value; } }

        /// <summary>The names of other sites' alarm responses.</summary>
        private List<string> m_remoteAlarmNames = new List<string>();

        /// <summary>The names of other sites' alarm responses.</summary>
        public List<string> RemoteAlarmNames { get { return m_remoteAlarmNames; } set { m_remoteAlarmNames = value; } }

        /// <summary>The other sites.</summary>
        private List<Guid> m_remoteSiteGuids = new List<Guid>();

        /// <summary>The other sites.</summary>
        public List<Guid> RemoteSiteGuids { get { return m_remoteSiteGuids; } set { m_remoteSiteGuids = value; } }

        /// <summary>The filter's ID.</summary>
        public int Id { get; set; }

        /// <summary>The filter's name.</summary>
        public string Name { get; set; }

        /// <summary>The custom value the alarms must carry.</summary>
        public string CustomValue { get; set; }

        /// <summary>True when the filter checks the escalation level.</summary>
        public bool EscalationLevelSet { get; set; }

        /// <summary>The lowest escalation level.</summary>
        public int EscalationLevelMin { get; set; }

        /// <summary>The highest escalation level.</summary>
        public int EscalationLevelMax { get; set; }

        /// <summary>True when the filter checks the priority.</summary>
        public bool PrioritySet { get; set; }

        /// <summary>The lowest priority.</summary>
        public int PriorityMin { get; set; }

        /// <summary>The highest priority.</summary>
        public int PriorityMax { get; set; }

        /// <summary>Whether the escalation level is checked, and its range.</summary>
        public void GetEscalationLevel(out bool isSet, out int min, out int max) { isSet = EscalationLevelSet; min = EscalationLevelMin; max = EscalationLevelMax; }

        /// <summary>Sets whether the escalation level is checked, and its range.</summary>
        public void SetEscalationLevel(bool isSet, int min, int max) { EscalationLevelSet = isSet; EscalationLevelMin = min; EscalationLevelMax = max; }

        /// <summary>Whether the priority is checked, and its range.</summary>
        public void GetPriority(out bool isSet, out int min, out int max) { isSet = PrioritySet; min = PriorityMin; max = PriorityMax; }

        /// <summary>Sets whether the priority is checked, and its range.</summary>
        public void SetPriority(bool isSet, int min, int max) { PrioritySet = isSet; PriorityMin = min; PriorityMax = max; }
    }

    /// <summary>A group of alarm recipients (monitor groups, security groups, users, workstations) and the filters of the alarms sent to it.</summary>
    [Serializable]
    public class RecipientGroupData
    {
        /// <summary>The filters.</summary>
        private List<RecipientGroupFilterData> m_filters = new List<RecipientGroupFilterData>();

        /// <summary>The filters.</summary>
        public List<RecipientGroupFilterData> Filters { get { return m_filters; } set { m_filters = value; } }

        /// <summary>The alarm monitor groups.</summary>
        private List<int> m_monitorGroupRecipientIds = new List<int>();

        /// <summary>The alarm monitor groups.</summary>
        public List<int> MonitorGroupRecipientIds { get { return m_monitorGroupRecipientIds; } set { m_monitorGroupRecipientIds = value; } }

        /// <summary>The security groups.</summary>
        private List<int> m_securityGroupRecipientIds = new List<int>();

        /// <summary>The security groups.</summary>
        public List<int> SecurityGroupRecipientIds { get { return m_securityGroupRecipientIds; } set { m_securityGroupRecipientIds = value; } }

        /// <summary>The users.</summary>
        private List<int> m_userRecipientIds = new List<int>();

        /// <summary>The users.</summary>
        public List<int> UserRecipientIds { get { return m_userRecipientIds; } set { m_userRecipientIds = value; } }

        /// <summary>The workstations.</summary>
        private List<int> m_workstationRecipientIds = new List<int>();

        /// <summary>The workstations.</summary>
        public List<int> WorkstationRecipientIds { get { return m_workstationRecipientIds; } set { m_workstationRecipientIds = value; } }

        /// <summary>The group's ID (0 until saved).</summary>
        public int Id { get; set; }

        /// <summary>The group's name.</summary>
        public string Name { get; set; }
    }

    /// <summary>The business logic service's event manager: alarm scenarios, responses, custom events, recipient groups and workstations.</summary>
    public interface IEventManager
    {
        /// <summary>Every workstation.</summary>
        List<WorkstationData> GetAllWorkstations();

        /// <summary>Saves the workstation; returns it as saved.</summary>
        WorkstationData Save(WorkstationData workstation);

        /// <summary>Deletes the workstation.</summary>
        void DeleteWorkstation(int workstationId);

        /// <summary>Every recipient group.</summary>
        List<RecipientGroupData> GetAllRecipientGroups();

        /// <summary>Saves the recipient group; returns it as saved.</summary>
        RecipientGroupData Save(RecipientGroupData recipientGroup);

        /// <summary>Deletes the recipient group.</summary>
        void DeleteRecipientGroup(int recipientGroupId);

        /// <summary>The IDs and names of every alarm response.</summary>
        List<AlarmResponse> GetAllAlarmResponseNames();

        /// <summary>The alarm response of that name, or null.</summary>
        AlarmResponse GetAlarmResponseByName(string name);

        /// <summary>The scenarios that use the schedule.</summary>
        List<Scenario> GetScheduleUsage(int scheduleId);

        /// <summary>Every scenario, in summary form.</summary>
        List<Scenario> GetBasicScenarios();

        /// <summary>The scenario, in summary form.</summary>
        Scenario GetBasicScenario(int scenarioId);

        /// <summary>The scenario, in full.</summary>
        Scenario GetScenario(int scenarioId);

        /// <summary>Saves the scenario; returns it as saved.</summary>
        Scenario SaveScenario(Scenario scenario);

        /// <summary>Activates or deactivates the scenarios.</summary>
        bool SaveMultipleScenarioActiveState(List<Scenario> scenarios, bool areActive);

        /// <summary>Deletes the scenario.</summary>
        void DeleteScenario(int scenarioId);

        /// <summary>The kinds of scenario template.</summary>
        List<ScenarioTemplateType> GetScenarioTemplateTypes();

        /// <summary>The event categories and their event types.</summary>
        List<EventCategory> GetEventCategories();

        /// <summary>True when a scenario's response drives the output relay.</summary>
        bool SomeScenariosContainResponseWithThisOutputRelay(Guid outputRelayId);

        /// <summary>The custom descriptions of the event sources.</summary>
        List<SourceLabel> GetAllSourceLabels();

        /// <summary>Saves the custom descriptions of the event sources.</summary>
        bool SaveSourceLabels(List<SourceLabel> sourceLabels);

        /// <summary>Saves the custom event type.</summary>
        EventTypeSaveResult SaveCustomEventType(EventType eventType);

        /// <summary>The scenarios that the event types trigger.</summary>
        List<Scenario> GetScenariosReferencedInEventTypes(List<int> eventTypeIds);

        /// <summary>Deletes the custom event types.</summary>
        DeleteCustomEventTypeStatus DeleteCustomEventTypes(List<int> eventTypeIds);
    }
}
