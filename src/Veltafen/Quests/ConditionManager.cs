/*
 * Holds a quest's list of conditions and answers whether all of them currently hold, optionally
 * for a named custom action, plus lookups by condition type.
 */
using System.Collections.Generic;
using Veltafen.DataResources;

namespace Veltafen.Quests
{
    public class ConditionManager
    {
        
        /// <summary>
        /// This is the list passed to the constructor, not a copy, and GetConditions returns the
        /// same instance.
        /// </summary>
        private List<Condition> conditions;

        public ConditionManager(List<Condition> conditions)
        {
            this.conditions = conditions;
        }


        /// <summary>
        /// An empty list counts as not valid, so a manager without conditions never passes;
        /// otherwise it stops at the first condition whose IsValid is false.
        /// </summary>
        public bool AllConditionsIsValid()
        {
            if(this.conditions.Count == 0)
            {
                return false;
            }

            bool isValid = true;
            foreach (Condition cond in this.conditions)
            {
                if (!cond.IsValid())
                {
                    isValid = false;
                    break;
                }
            }
            return isValid;
        }

        /// <summary>
        /// Same rule as AllConditionsIsValid, but custom_action conditions are checked with
        /// IsValidForAction(actionName) instead of IsValid; e.g. a level condition that holds plus
        /// a custom action condition for another action gives false.
        /// </summary>
        public bool AllConditionsIsValidWithActionName(string actionName)
        {
            if (this.conditions.Count == 0)
            {
                return false;
            }

            bool isValid = true;
            UnityEngine.Debug.Log ("calling AllConditionsIsValidWithActionName( string actionName )");
            foreach (Condition cond in this.conditions)
            {
                if(cond.GetConditionType() == ConditionType.custom_action)
                {
                     UnityEngine.Debug.Log ("here1");
                    if(!((CustomActionCondition)cond).IsValidForAction(actionName))
                    {
                        UnityEngine.Debug.Log ("custom condition not valid for event" + actionName);
                        isValid = false;
                        break;
                    }
                    UnityEngine.Debug.Log ("custom condition valid for event" + actionName);
                }
                else
                {
                    UnityEngine.Debug.Log ("here 2");
                    if (!cond.IsValid())
                    {
                        isValid = false;
                        break;
                    }
                }
            }
            return isValid;
            
        }

        public List<Condition> GetConditions()
        {
            return this.conditions;
        }

        public bool HasConditionOfType(ConditionType ctype)
        {
            foreach(Condition cond in this.conditions)
            {
                if(cond.GetConditionType() == ctype) return true;
            }  
            return false;
        }

        /// <summary>
        /// Returns the first condition of that type in list order, or null when none matches;
        /// HasConditionOfType is the boolean form.
        /// </summary>
        public Condition GetConditionOfType(ConditionType ctype)
        {
            foreach(Condition cond in this.conditions)
            {
                if(cond.GetConditionType() == ctype) return cond;
            }  
            return null;
        }

    }
}
