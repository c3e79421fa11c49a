/*
 * Builds the lookup tables that map message classes to numeric IDs and back, plus each class's
 * protocol value and discardable flag. The static constructor does this once by scanning every
 * type in its own assembly for a MessageID attribute, before any member is first used. It also
 * keeps reflection caches for the custom attributes of each field and for the ordered public
 * instance fields of a type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace LightNet
{
	public static class LightMessageRegister
	{
		public static Dictionary<ushort, Type> MessageID2Type = new Dictionary<ushort, Type>();
		public static Dictionary<Type, ushort> MessageType2ID = new Dictionary<Type, ushort>();
		public static Dictionary<Type, ushort> MessageProtocal = new Dictionary<Type, ushort>();
		public static Dictionary<Type, bool> MessageDiscardable = new Dictionary<Type, bool>();

		//Attribute缓冲
		private static Dictionary<int, object[]> cacheAttributes = new Dictionary<int, object[]>();

		static LightMessageRegister()
		{
			Type[] types = Assembly.GetAssembly(typeof(LightMessageRegister)).GetTypes();
			foreach (Type type in types)
			{
				// An ID of 0 means no MessageID attribute, so a type declared with ID 0 is never
				// registered.
				if (GetMessageID(type) != 0)
				{
					RegisterMessage(type);
				}
			}
		}

		static void RegisterMessage(Type t)
		{
			ushort id = GetMessageID(t);
			// On a clash of ID or type the first registration wins and the later type is only
			// logged.
			if (MessageID2Type.ContainsKey(id) || MessageType2ID.ContainsKey(t))
			{
				LogUtility.LogWarning("Duplicate Message Registed:" + t.Name + " with ID=" + id);
			}
			else
			{
				MessageID2Type.Add(id, t);
				MessageType2ID.Add(t, id);
				// GetProtocal reads MessageType2ID for this type, so the previous line must run
				// first.
				MessageProtocal.Add(t, GetProtocal(t));
                MessageDiscardable.Add(t, ContainsAttribute<Discardable>(t));
            }
		}

		static ushort GetProtocal(Type type)
		{
			ushort protocal = 10352;
			object[] attrs = type.GetCustomAttributes(typeof(Protocal), false);
			if (attrs.Length > 0)
			{
				Protocal attr = attrs[0] as Protocal;
				if (attr.type == ProtocalKind.Binary)
				{
					// Binary-protocol messages use their own ID as protocol value; all others keep
					// the default above.
					protocal = MessageType2ID[type];
				}
			}
			return protocal;
		}

        static bool ContainsAttribute<T>(Type type)
        {
            var attrs = type.GetCustomAttributes(typeof(T), false);
            return attrs.Length > 0;
        }

        static ushort GetMessageID(Type type)
		{
			object[] attrs = type.GetCustomAttributes(typeof(MessageID), false);
			if (attrs.Length > 0)
			{
				MessageID id = attrs[0] as MessageID;
				return id.id;
			}
			return 0;
		}

		public static	T		GetAttribute<T>(object[] customAttributes)
		where T : class
		{
			if (customAttributes == null)
			{
				return null;
			}
			for (int i = 0; i < customAttributes.Length; i++)
			{
				T val = customAttributes[i] as T;
				if (val != null)
				{
					return val;
				}
			}
			return null;
		}

		public static object[] GetCustomAttributes(FieldInfo field)
		{
			lock (cacheAttributes)
			{
				int metadataToken = field.MetadataToken;
				// Keyed by metadata token, so each field's attribute array is built once and the
				// same array object is returned to every caller.
				if (!cacheAttributes.ContainsKey(metadataToken))
				{
					cacheAttributes.Add(metadataToken, field.GetCustomAttributes(false));
				}
				return cacheAttributes[metadataToken];
			}
		}

		private static Dictionary<Type, List<FieldInfo>> cachedTypeFields = new Dictionary<Type, List<FieldInfo>>();
		
		
		public static List<FieldInfo> GetFieldInfoList(Type type)
		{
			List<FieldInfo> fields = null;
			if (!cachedTypeFields.TryGetValue(type, out fields))
			{
				// Sorted by metadata token so callers get a stable field order instead of whatever
				// order GetFields returns.
				fields = new List<FieldInfo>(type.GetFields(BindingFlags.Public | BindingFlags.Instance).OrderBy(field => field.MetadataToken));
				cachedTypeFields.Add(type, fields);
			}
			return fields;
		}
	
	}
}
