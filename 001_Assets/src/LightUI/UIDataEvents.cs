/*
 * A ScriptableObject asset, loaded once as a lazy singleton, maps event names to integer ids and
 * keeps a list of UIDataBinders per id. Invoking an event calls UpdateBinding on each registered
 * binder. The name lookups are built from m_Events on first use, and id 0 marks an unknown name,
 * so the string overloads log a warning and stop.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LightUI
{
    public class UIDataEvents : ScriptableObject
    {
        /// <summary>
        /// A binder registered twice sits in the list twice and is updated twice per invoke;
        /// UnRegisterEvent removes one occurrence.
        /// </summary>
        private Dictionary<int, List<UIDataBinder>> m_Registery = new Dictionary<int, List<UIDataBinder>>();
        [Serializable]
        public class EventItem
        {
            public int id;
            public string name;
        }
        public List<EventItem> m_Events;

        /// <summary>
        /// Both maps are built once and not rebuilt if m_Events changes later; for duplicate names
        /// or ids the last entry wins.
        /// </summary>
        private Dictionary<string, int> m_NameToId;
        private Dictionary<int, string> m_IdToName;

        private static UIDataEvents m_Inst;
        public static UIDataEvents Inst
        {
            get
            {
                if (m_Inst == null)
                {
                    m_Inst = DynamicResources.Load<UIDataEvents>("UIDataEvents", true);
                }
                return m_Inst;
            }
        }

        public void RegisterEvent(string name, UIDataBinder binder)
        {
            int id = GetEventID(name);
            if (id == 0)
            {
                Debug.LogWarningFormat("Can't find event {0}", name);
                return;
            }
                
            RegisterEvent(id, binder);
        }

        public void RegisterEvent(int id, UIDataBinder binder)
        {
            if (binder == null)
                return;
            List<UIDataBinder> binders;
            if (!m_Registery.TryGetValue(id, out binders))
            {
                binders = new List<UIDataBinder>();
                m_Registery[id] = binders;
            }
            binders.Add(binder);
        }

        public void UnRegisterEvent(string name, UIDataBinder binder)
        {
            int id = GetEventID(name);
            if (id == 0)
            {
                Debug.LogWarningFormat("Can't find event {0}", name);
                return;
            }
            UnRegisterEvent(id, binder);
        }

        public void UnRegisterEvent(int id, UIDataBinder binder)
        {
            if (binder == null)
                return;
            List<UIDataBinder> binders;

            if (m_Registery.TryGetValue(id, out binders))
            {
                binders.Remove(binder);
            }
        }

        public void InvokeEvent(string name)
        {
            int id = GetEventID(name);
            if (id == 0)
            {
                Debug.LogWarningFormat("Can't find event {0}", name);
                return;
            }

            InvokeEvent(id);
        }

        public void InvokeEvent(int id)
        {
            List<UIDataBinder> binders;
            if (m_Registery.TryGetValue(id, out binders))
            {
                for (int i = 0; i < binders.Count; )
                {
                    // Binders destroyed by Unity compare equal to null, so they are dropped from
                    // the list during the invoke instead of being called.
                    if (binders[i] == null)
                    {
                        binders.RemoveAt(i);
                    }
                    else
                    {
                        binders[i].UpdateBinding();
                        i++;
                    }
                }
            }
        }

        public string GetEventName(int id)
        {
            if (m_IdToName == null)
            {
                m_IdToName = new Dictionary<int, string>();
                foreach (var item in m_Events)
                {
                    m_IdToName[item.id] = item.name;
                }
            }
            
            string name;
            // Returns null for an id not present in m_Events.
            m_IdToName.TryGetValue(id, out name);
            return name;
        }

        public int GetEventID(string name)
        {
            if (m_NameToId == null)
            {
                m_NameToId = new Dictionary<string, int>();
                foreach (var item in m_Events)
                {
                    m_NameToId[item.name] = item.id;
                }
            }
            
            int id;
            // TryGetValue leaves id at 0 for an unknown name, which is why callers treat 0 as not
            // found; an event whose id is 0 cannot be reached by name.
            m_NameToId.TryGetValue(name, out id);
            return id;
        }
    }
}
