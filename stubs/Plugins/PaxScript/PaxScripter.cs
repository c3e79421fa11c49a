// Stand-in for PaxScript.Net (a C# interpreter that UIDataBinder uses to run a UI's C# binding code): hands the code
// on to Roslyn (Microsoft.CodeAnalysis.CSharp), which compiles it into an in-memory assembly, then calls into it by
// reflection. Registered instances become static members the code reaches by their names.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;

namespace PaxScript.Net
{
	public enum RunMode { Transient }

	public class StringList : List<string>
	{
	}

	public class PaxScripter
	{
		public static bool AUTO_IMPORTING_SWITCH = true;

		const string GlobalsClass = "__PaxGlobals";

		readonly List<Assembly> m_Assemblies = new List<Assembly>();
		readonly Dictionary<string, object> m_Instances = new Dictionary<string, object>();
		readonly Dictionary<string, List<string>> m_Modules = new Dictionary<string, List<string>>();
		Assembly m_Compiled;
		StringList m_UserNamespaces;
		StringList m_AvailableTypes;

		public bool DebugMode;

		public event Action<PaxScripter, Exception> OnPaxException;

		public bool HasErrors { get; private set; }

		public Exception LastError { get; private set; }

		public int CurrentLineNumber { get; private set; }

		public StringList UserNamespaces
		{
			get
			{
				if (m_UserNamespaces == null)
				{
					m_UserNamespaces = new StringList();
					m_UserNamespaces.AddRange(RegisteredTypes().Select(t => t.Namespace).Where(n => n != null).Distinct());
				}
				return m_UserNamespaces;
			}
			set { m_UserNamespaces = value; }
		}

		public StringList AvailableTypes
		{
			get
			{
				if (m_AvailableTypes == null)
				{
					m_AvailableTypes = new StringList();
					m_AvailableTypes.AddRange(RegisteredTypes().Select(t => t.FullName));
				}
				return m_AvailableTypes;
			}
			set { m_AvailableTypes = value; }
		}

		IEnumerable<Type> RegisteredTypes()
		{
			return m_Assemblies.SelectMany(a => a.GetExportedTypes());
		}

		public void Reset()
		{
			m_Instances.Clear();
			m_Modules.Clear();
			m_Compiled = null;
			HasErrors = false;
			LastError = null;
			CurrentLineNumber = 0;
		}

		// Names an assembly the code may use ("DOTween" and "DOTween46" are this one; a name not loaded is skipped).
		public void RegisterAssembly(string name)
		{
			Assembly assembly = name.StartsWith("DOTween") ? typeof(PaxScripter).Assembly
				: AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == name);
			if (assembly != null && !m_Assemblies.Contains(assembly))
				m_Assemblies.Add(assembly);
		}

		public void RegisterInstance(string name, object instance)
		{
			m_Instances[name] = instance;
			m_Compiled = null;
		}

		public void AddModule(string name)
		{
			if (!m_Modules.ContainsKey(name))
				m_Modules.Add(name, new List<string>());
		}

		public void AddCode(string module, string code)
		{
			AddModule(module);
			m_Modules[module].Add(code);
			m_Compiled = null;
		}

		// Calls "Type.Method" (static when target is null); compile errors set HasErrors, LastError and CurrentLineNumber,
		// and an exception the code throws goes to OnPaxException.
		public object Invoke(RunMode mode, object target, string func, object[] args)
		{
			HasErrors = false;
			if (m_Compiled == null && !Compile())
				return null;
			int dot = func.LastIndexOf('.');
			string typeName = func.Substring(0, dot), methodName = func.Substring(dot + 1);
			Type type = m_Compiled.GetTypes().FirstOrDefault(t => t.FullName == typeName || t.Name == typeName);
			int count = args == null ? 0 : args.Length;
			MethodInfo method = type == null ? null : type.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static)
				.FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == count);
			if (method == null)
			{
				HasErrors = true;
				LastError = new MissingMethodException(typeName, methodName);
				return null;
			}
			try
			{
				return method.Invoke(method.IsStatic ? null : target, args);
			}
			catch (TargetInvocationException e)
			{
				if (OnPaxException != null) OnPaxException(this, e.InnerException);
				return null;
			}
		}

		bool Compile()
		{
			StringBuilder globals = new StringBuilder("public static class " + GlobalsClass + " {\n");
			foreach (KeyValuePair<string, object> instance in m_Instances)
			{
				Type type = instance.Value != null && instance.Value.GetType().IsVisible ? instance.Value.GetType() : typeof(object);
				globals.AppendFormat("public static {0} {1};\n", TypeName(type), instance.Key);
			}
			globals.Append("}\n");
			List<SyntaxTree> trees = new List<SyntaxTree> { CSharpSyntaxTree.ParseText(globals.ToString()) };
			foreach (List<string> module in m_Modules.Values)
				foreach (string code in module)
					trees.Add(CSharpSyntaxTree.ParseText("using static " + GlobalsClass + ";\n#line 1\n" + code));
			CSharpCompilation compilation = CSharpCompilation.Create("PaxScript" + Guid.NewGuid().ToString("N"), trees, References(),
				new CSharpCompilationOptions(OutputKind.DynamicallyLinkedLibrary));
			using (MemoryStream stream = new MemoryStream())
			{
				var result = compilation.Emit(stream);
				if (!result.Success)
				{
					Diagnostic error = result.Diagnostics.First(d => d.Severity == DiagnosticSeverity.Error);
					HasErrors = true;
					LastError = new Exception(error.GetMessage());
					CurrentLineNumber = error.Location.GetMappedLineSpan().StartLinePosition.Line + 1;
					return false;
				}
				m_Compiled = Assembly.Load(stream.ToArray());
			}
			Type holder = m_Compiled.GetType(GlobalsClass);
			foreach (KeyValuePair<string, object> instance in m_Instances)
				holder.GetField(instance.Key).SetValue(null, instance.Value);
			return true;
		}

		static string TypeName(Type type)
		{
			return "global::" + type.FullName.Replace('+', '.');
		}

		// The framework and every loaded assembly (the game, the engine, these stand-ins).
		static List<MetadataReference> References()
		{
			HashSet<string> paths = new HashSet<string>(((string)AppContext.GetData("TRUSTED_PLATFORM_ASSEMBLIES") ?? "").Split(Path.PathSeparator).Where(p => p.Length > 0));
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
				if (!assembly.IsDynamic && assembly.Location.Length > 0)
					paths.Add(assembly.Location);
			return paths.Select(p => (MetadataReference)MetadataReference.CreateFromFile(p)).ToList();
		}
	}
}
