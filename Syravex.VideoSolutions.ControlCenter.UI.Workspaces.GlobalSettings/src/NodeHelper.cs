/*
 * Answers yes-or-no questions about a UserExplorerNode for callers that only hold a tree node.
 * Most predicates cast the node's Entity to SecurityEntity and return the matching flag or, for
 * the configuration permission, the result of its method; the last two instead cast to
 * SpecialGroupEntity and compare its Id with a fixed HierarchicalEntity constant. Each returns
 * false when the node is null or its entity is not of the expected type, so callers need no null
 * or type checks.
 */
using Syravex.VideoSolutions.ControlCenter.Core;

namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    class NodeHelper
    {
        public static bool IsAllUsersGroup(UserExplorerNode node)
        {
            if (node != null)
            {
                // An as-cast yields null for other entity types, which falls through to false
                // rather than throwing.
                SecurityEntity groupEntity = node.Entity as SecurityEntity;

                if (groupEntity != null)
                    return groupEntity.IsAllUsersGroup;
            }

            return false;
        }

        public static bool IsAllKeyboardsGroup(UserExplorerNode node)
        {
            if (node != null)
            {
                SecurityEntity groupEntity = node.Entity as SecurityEntity;

                if (groupEntity != null)
                    return groupEntity.IsAllKeyboardsGroup;
            }

            return false;
        }

        public static bool IsAdministratorsGroup(UserExplorerNode node)
        {
            if (node != null)
            {
                SecurityEntity groupEntity = node.Entity as SecurityEntity;

                if(groupEntity != null)
                    return groupEntity.IsAdministratorsGroup;
            }

            return false;
        }

        public static bool IsSpecialGroup(UserExplorerNode node)
        {
            if(node != null)
            {
                SecurityEntity entity = node.Entity as SecurityEntity;

                if(entity != null)
                    return entity.IsSpecialGroup;
            }

            return false;
        }

        public static bool IsGroup(UserExplorerNode node)
        {
            if (node != null)
            {
                SecurityEntity entity = node.Entity as SecurityEntity;

                if (entity != null)
                    return entity.IsSecurityGroup;
            }

            return false;
        }

        public static bool IsKeyboard(UserExplorerNode node)
        {
            if (node != null)
            {
                SecurityEntity entity = node.Entity as SecurityEntity;

                if (entity != null)
                    return entity.IsKeyboard;
            }

            return false;
        }

        public static bool IsUser(UserExplorerNode node)
        {
            if (node != null)
            {
                SecurityEntity entity = node.Entity as SecurityEntity;

                if (entity != null)
                    return entity.IsUser;
            }

            return false;
        }


        /// <summary>
        /// Unlike the flag checks, this one calls a method on the entity, so whatever that method
        /// evaluates runs on each call.
        /// </summary>
        public static bool HasSystemConfigurationPermission(UserExplorerNode node)
        {
            if (node != null)
            {
                SecurityEntity entity = node.Entity as SecurityEntity;

                if (entity != null)
                    return entity.HasSystemConfigurationPermission();
            }

            return false;
        }


        public static bool IsAllRecipientsGroup(UserExplorerNode node)
        {
            if (node != null)
            {
                SpecialGroupEntity entity = node.Entity as SpecialGroupEntity;

                // Matched by Id alone: a SpecialGroupEntity with any other Id, such as the
                // all-workstations group, returns false.
                return entity != null && entity.Id == HierarchicalEntity.SPECIAL_GROUP_ALLRECIPIENTGROUPS_ID;
            }

            return false;
        }

        public static bool IsAllWorkstationsGroup(UserExplorerNode node)
        {
            if (node != null)
            {
                SpecialGroupEntity entity = node.Entity as SpecialGroupEntity;

                // Same Id test as IsAllRecipientsGroup, against the all-workstations constant.
                return entity != null && entity.Id == HierarchicalEntity.SPECIAL_GROUP_ALLWORKSTATIONS_ID;
            }

            return false;
        }

    }
}
