/*
 * Binds a UI object to a binding class whose name is the file name of m_BindingScript's text
 * asset. On the first dirty LateUpdate, the binder either runs the script text through a PaxScript
 * interpreter, when forced or when the asset is not m_BindingScript.m_Initial, or instantiates a
 * compiled C# class of that name. In both cases m_Host and each named target are injected into the
 * binder. After that, each UpdateBinding call or Args assignment marks the binder dirty, and the
 * next LateUpdate calls its Bind method once with Args. EventProxy lets binding code route Button,
 * UIDataView and UITabPage events back to named binder methods.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Reflection;
using PaxScript.Net;
using System.IO;
using System;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace LightUI
{
    public class UIDataBinder : MonoBehaviour
    {
        [Serializable]
        public class TargetItem
        {
            /// <summary>
            /// Object injected into the binder under this name: as the public field of that name on
            /// a compiled binder, or as a named instance in PaxScript.
            /// </summary>
            public Object obj;
            public string name;
        }

        /// <summary>
        /// Chooses whether Awake or each OnEnable requests a rebind; Default requests none by
        /// itself.
        /// </summary>
        public enum UpdateMode
        {
            Default,
            Awake,
            OnEnable
        }
        
        public List<TargetItem> m_Targets;
        public DynamicTextAsset m_BindingScript;
        public UpdateMode m_UpdateMode = UpdateMode.Default;
        /// <summary>
        /// Event ids registered with UIDataEvents for this binder in Awake.
        /// </summary>
        public List<int> m_UpdateEvents;

        /// <summary>
        /// Forces the PaxScript path even when the asset is m_BindingScript.m_Initial.
        /// </summary>
        public bool m_ForcePaxScript;

        private bool m_Initialized;
        private bool m_IsEnabled;
        /// <summary>
        /// Set by UpdateBinding and cleared by the next LateUpdate, so several requests in one
        /// frame cause a single Bind call.
        /// </summary>
        private bool m_Dirty;

        private string m_BinderTypeName;
        private object m_BinderInstance;
        private Type m_BinderType;
        private MethodInfo m_BindMethodEntry;

        private PaxScripter m_PaxScripter;
        private string m_PaxBindFuncName;

        /// <summary>
        /// Shared by all binders: the first PaxScript binder registers the assemblies, and later
        /// ones reuse the resulting namespace and type lists.
        /// </summary>
        private static StringList m_PaxUserNamespaces;
        private static StringList m_PaxAvailableTypes;

        private CommonDataCollection m_Args;

        void Awake()
        {
            if (m_UpdateMode == UpdateMode.Awake)
            {
                // Only marks the binder dirty; the actual Bind happens in LateUpdate.
                UpdateBinding();
            }

            for (int i = 0; i < m_UpdateEvents.Count; ++i)
            {
                UIDataEvents.Inst.RegisterEvent(m_UpdateEvents[i], this);
            }
        }

        void OnDestroy()
        {
            m_PaxScripter = null;
            m_BinderInstance = null;
        }

        void OnEnable()
        {
            if (m_UpdateMode == UpdateMode.OnEnable)
            {
                UpdateBinding();
            }
        }

        void Initialize()
        {
            if (m_Initialized)
            {
                return;
            }
            // Leaves m_Initialized false, so initialization is retried on the next dirty frame.
            if (m_BindingScript.AsTextAsset == null)
            {
                return;
            }
            UIDataBinderUtility.Validate(this);
            // An asset named "ShopBinder.cs" gives the type name "ShopBinder".
            m_BinderTypeName = Path.GetFileNameWithoutExtension(m_BindingScript.AsTextAsset.name);
            // The compiled class is used only when the PaxScript path is not taken; m_Initialized
            // is set even if neither path finds a binder, so that failure is not retried.
            if (!InitializePaxScriptBindig())
            {
                InitializeNativeCSBindig();
            }
            m_Initialized = true;
        }

        void LateUpdate()
        {
            if (!m_Dirty)
            {
                return;
            }
            // Cleared before binding, so a Bind that throws is not repeated every frame.
            m_Dirty = false;
            Initialize();
            // PaxScript takes precedence; with no interpreter and no Bind method, nothing is
            // called.
            if (m_PaxScripter != null)
            {
                InvokePaxScriptFunc(m_PaxBindFuncName, m_BinderInstance, new object[]{ Args });
            }
            else if (m_BindMethodEntry != null)
            {
                m_BindMethodEntry.Invoke(m_BinderInstance, new object[] { Args });
            }
        }

        public void UpdateBinding()
        {
            m_Dirty = true;
        }

        public CommonDataCollection Args
        {
            get
            {
                // Creating Args lazily does not mark the binder dirty, so in-place changes need an
                // explicit UpdateBinding, while assigning a new collection triggers one.
                if (m_Args == null)
                {
                    m_Args = new CommonDataCollection();
                }
                return m_Args;
            }
            set
            {
                m_Args = value;
                UpdateBinding();
            }
        }

        void InitializeNativeCSBindig()
        {
            // Without an assembly-qualified name, Type.GetType looks only in the calling assembly
            // and mscorlib.
            m_BinderType = System.Type.GetType(m_BinderTypeName);
            if (m_BinderType != null)
            {
                BindingFlags flags = BindingFlags.Instance | BindingFlags.Public;
                // Needs a public parameterless constructor on the binder class.
                m_BinderInstance = Activator.CreateInstance(m_BinderType);
                m_BindMethodEntry = m_BinderType.GetMethod("Bind", flags);
                if (m_BindMethodEntry == null)
                {
                    UnityEngine.Debug.LogErrorFormat("Can't find method \"Bind\" on {0}", m_BinderTypeName);
                }
                // Optional field that receives this component, matching the "m_Host" instance
                // registered for PaxScript.
                FieldInfo field = m_BinderType.GetField("m_Host", flags);
                if (field != null)
                {
                    field.SetValue(m_BinderInstance, this);
                }
                foreach (TargetItem item in m_Targets)
                {
                    field = m_BinderType.GetField(item.name, flags);
                    if (field != null)
                    {
                        field.SetValue(m_BinderInstance, item.obj);
                    }
                    else
                    {
                        UnityEngine.Debug.LogErrorFormat("Can't find field \"{0}\" on {1}", item.name, m_BinderTypeName);
                    }
                }
            }
            else
            {
                UnityEngine.Debug.LogErrorFormat("Can't find binding class \"{0}\"", m_BinderTypeName);
            }
        }

        bool InitializePaxScriptBindig()
        {
            TextAsset binderCode = m_BindingScript.AsTextAsset;
            // The compiled class is used while the asset is still the initial one, unless the
            // PaxScript path is forced.
            if (!m_ForcePaxScript && binderCode == m_BindingScript.m_Initial)
            {
                return false;
            }
            // Static flag on PaxScripter, set before the interpreter is created.
            PaxScripter.AUTO_IMPORTING_SWITCH = false;
            m_PaxScripter = new PaxScripter();
            m_PaxScripter.DebugMode = false;
            m_PaxScripter.Reset();
            m_PaxScripter.OnPaxException += OnPaxException;
            if (m_PaxUserNamespaces == null)
            {
                m_PaxScripter.RegisterAssembly("UnityEngine");
                m_PaxScripter.RegisterAssembly("UnityEngine.UI");
                m_PaxScripter.RegisterAssembly("DOTween");
                m_PaxScripter.RegisterAssembly("DOTween46");
                m_PaxScripter.RegisterAssembly("Assembly-CSharp");
                m_PaxScripter.RegisterAssembly("Assembly-CSharp-firstpass");
                m_PaxUserNamespaces = m_PaxScripter.UserNamespaces;
                m_PaxAvailableTypes = m_PaxScripter.AvailableTypes;
            }
            else
            {
                m_PaxScripter.UserNamespaces = m_PaxUserNamespaces;
                m_PaxScripter.AvailableTypes = m_PaxAvailableTypes;
            }
            // Exposes this component and every target to the script under their configured names.
            m_PaxScripter.RegisterInstance("m_Host", this);
            foreach (TargetItem item in m_Targets)
            {
                m_PaxScripter.RegisterInstance(item.name, item.obj);
            }
            m_PaxScripter.AddModule("1");
            // Module "1" receives the processed binding source plus the generated entry code;
            // running PaxScriptEntry.Main yields the binder instance that Bind and event callbacks
            // run on.
            m_PaxScripter.AddCode("1", UIDataBinderUtility.ProcessPaxScriptBindingCode(this, binderCode));
            m_PaxScripter.AddCode("1", UIDataBinderUtility.CreatePaxScriptEntryCode(m_BinderTypeName));
            m_BinderInstance = InvokePaxScriptFunc("PaxScriptEntry.Main", null, null);
            // Binder type "ShopBinder" gives "ShopBinder.Bind".
            m_PaxBindFuncName = m_BinderTypeName + ".Bind";
            return true;
        }
        
        object InvokePaxScriptFunc(string func, object target, object[] args)
        {
            // Errors are logged with the interpreter's current line number but not thrown; the
            // result is returned either way.
            object result = m_PaxScripter.Invoke(RunMode.Transient, target, func, args);
            if (m_PaxScripter.HasErrors)
            {
                Debugger.LogError(string.Format("PaxScript Error in {0}.cs, line {1}:{2}", 
                    m_BinderTypeName, m_PaxScripter.CurrentLineNumber, m_PaxScripter.LastError.Message));
            }
            return result;
        }

        void OnPaxException(PaxScripter sender, System.Exception ex)
        {
            Debugger.LogError(string.Format("PaxScript Exception in {0}.cs, line {1}:{2}", 
                m_BinderTypeName, m_PaxScripter.CurrentLineNumber, ex.Message));
        }
        
        #region Proxy function

        public bool IsPaxScriptMode
        {
            get
            {
                return m_PaxScripter != null;
            }
        }

        public void EventProxy(Button target, string callback)
        {
            // The cast selects the array overload, so the callback gets no arguments instead of
            // one null argument.
            EventProxy(target, callback, (object[])null);
        }

        public void EventProxy(Button target, string callback, object arg)
        {
            EventProxy(target, callback, new object[]{arg});
        }

        public void EventProxy(Button target, string callback, object[] arg)
        {
            // Existing click listeners are removed so that calling this from every Bind leaves one
            // handler; the same arg array is passed on every click.
            target.onClick.RemoveAllListeners();
            target.onClick.AddListener(()=>{
                InvokeEventProxy(callback, arg);
            });
        }

        public void EventProxy(UIDataView target, string callback)
        {
            // Assignment replaces any earlier handler; the two request values are passed on as the
            // callback's arguments.
            target.OnRequestData = (a, b)=>{
                InvokeEventProxy(callback, new object[]{a, b});
            };
        }

        public void EventProxy(UITabPage target, string callback)
        {
            target.OnTabChanged.RemoveAllListeners();
            target.OnTabChanged.AddListener(()=>{
                // The callback is invoked with an empty argument list.
                InvokeEventProxy(callback, new object[]{});
            });
        }

        void InvokeEventProxy(string callback, object[] arg)
        {
            if (m_PaxScripter != null)
            {
                // Script callbacks are addressed as TypeName.callback on the script's binder
                // instance.
                InvokePaxScriptFunc(string.Format("{0}.{1}", m_BinderTypeName, callback), m_BinderInstance, arg);
            }
            else
            {
                // The compiled binder's method is looked up by name on every event and must be
                // public and non-static.
                MethodInfo method = m_BinderType.GetMethod(callback, BindingFlags.Instance | BindingFlags.Public);
                if (method != null)
                {
                    method.Invoke(m_BinderInstance, arg);
                }
                else
                {
                    UnityEngine.Debug.LogErrorFormat("Can't find method {0} in {1}", callback, m_BinderTypeName);
                }
            }
        }

        #endregion
    }
}
