/*
 * Keeps one clone of a template UIDataBinder per element of Args under m_Container, matching
 * clones to elements by reference. Setting Args only marks the component dirty. On the next
 * Update, clones whose collection is gone are pooled, new elements get a pooled or freshly made
 * clone, and each clone receives its element and its sibling position in Args order.
 * OnItemsChanged is raised if a clone was added or removed, and the pool is destroyed when the UI
 * exits.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace LightUI
{
    public class UITemplateInitiator : UIEventListener
    {
        public Transform m_Container;
        public UIDataBinder m_Template;

        public UnityEvent OnItemsChanged;

        private List<UIDataBinder> m_Instances;
        private Queue<UIDataBinder> m_Pool;

        private CommonDataCollection m_Args;
        public CommonDataCollection Args
        {
            get
            {
                if (m_Args == null)
                    m_Args = new CommonDataCollection();
                return m_Args;
            }
            set
            {
                m_Args = value;
                m_Dirty = true;
            }
        }

        public List<UIDataBinder> Items
        {
            get
            {
                if (m_Instances == null)
                    m_Instances = new List<UIDataBinder>();
                return m_Instances;
            }
        }
        
        private UILobbyElement m_LobbyElement;
        /// <summary>
        /// A shared scratch list, refilled by GetComponentsInChildren for each new clone.
        /// </summary>
        private static List<UIEventListener> cachedUIEventListeners = new List<UIEventListener>();

        private void Awake()
        {
            // The template is hidden so it never shows as an item itself.
            m_Template.gameObject.SetActive(false);
            m_LobbyElement = GetComponentInParent<UILobbyElement>();
        }

        private bool m_Dirty;
        private void Update()
        {
            if (!m_Dirty)
                return;

            m_Dirty = false;
            bool changed = false;

            var items = Items;
            // remove UIDataBinder instances that doesn't exist in Arguments (from m_Args)
            for (var i = 0; i < items.Count; )
            {
                if (!FindInArgs(items[i]))
                {
                    // Removal comes first so freed clones can be reused by the creation loop below
                    // in the same Update.
                    ReleaseToPool(items[i]);
                    items.RemoveAt(i);
                    changed = true;
                }
                else
                    ++i;
            }

            // Create instances if no existing ones exist in UIDataBinder instances
            // Arguments instance is needed to assign to UIDataBinder
            for (int i = 0; i < Args.ArraySize; i++)
            {
                var arg = Args[i];
                var inst = FindInInstance(arg);
                // create new instances if nothing can be found
                if (inst == null)
                {
                    inst = AcquireFromPool();
                    inst.gameObject.SetActive(true);
                    items.Add(inst); // add to Items
                    changed = true;
                }

                // assign Arguments element to the UIDataBinder
                inst.Args = arg;
                // sort by sibling index
                inst.transform.SetSiblingIndex(i);
            }

            if (changed)
                OnItemsChanged.Invoke();

            // If one collection appears twice in Args, both elements find the same clone, leaving
            // Items shorter than Args, which triggers this warning.
            if (items.Count != Args.ArraySize)
                Debug.LogWarningFormat("Possible duplicated argument references in {0}", name);
        }

        public override void OnExitUI()
        {
            ClearPool();
        }

        private bool FindInArgs(UIDataBinder inst)
        {
            var cnt = Args.ArraySize;
            for (var i = 0; i < cnt; i++)
            {
                // Matching uses == on the collection, so a clone belongs to an element only if
                // that same collection is still in Args.
                if (inst.Args == (CommonDataCollection)Args[i])
                    return true;
            }

            return false;
        }

        private UIDataBinder FindInInstance(CommonDataCollection arg)
        {
            var cnt = Items.Count;
            for (var i = 0; i < cnt; i++)
            {
                var inst = Items[i];
                if (inst.Args == arg)
                    return inst;
            }

            return null;
        }

        private UIDataBinder AcquireFromPool()
        {
            if (m_Pool == null)
                m_Pool = new Queue<UIDataBinder>();

            if (m_Pool.Count > 0)
                return m_Pool.Dequeue();

            // Fresh clones register all their UIEventListeners, inactive ones included, with the
            // enclosing lobby element so they receive its UI events.
            var inst = Instantiate(m_Template, m_Container);
            if (m_LobbyElement != null)
            {
                inst.GetComponentsInChildren(true, cachedUIEventListeners);
                m_LobbyElement.AddUIEventListeners(cachedUIEventListeners);
            }
            return inst;
        }

        private void ReleaseToPool(UIDataBinder inst)
        {
            if (m_Pool != null)
            {
                // Pooled clones are only deactivated, keeping their last Args until they are
                // reused.
                inst.gameObject.SetActive(false);
                m_Pool.Enqueue(inst);
            }
        }

        private void ClearPool()
        {
            if (m_Pool != null)
            {
                // Only pooled clones are destroyed; active ones in Items are left alone.
                foreach (var item in m_Pool)
                {
                    Destroy(item.gameObject);
                }
                m_Pool.Clear();
            }
        }
    }
}
