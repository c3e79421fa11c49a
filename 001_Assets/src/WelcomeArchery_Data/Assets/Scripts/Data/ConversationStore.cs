/*
 * Keeps union chat history as JSON in one fixed file under Unity's persistent data path. Save
 * serializes whatever object it is given, pretty-printed in debug builds. Load deserializes into
 * the requested type, so callers must save and load the same shape. When no file exists, Load
 * returns default, which is null for classes.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.IO;

[Serializable]
public class ConversationStore
{
	private const string PERSISTENT_FILE_NAME = "UnionConversationStore.dat";
	public List<ConversationMessageData> Conversations;
	public uint roleID;
	public bool dirty;
	public ConversationStore(uint roleID)
	{
		this.roleID = roleID;
		Conversations = new List<ConversationMessageData>();
	}

	public static void Save(object store)
	{
		string path = Application.persistentDataPath + "/" + PERSISTENT_FILE_NAME;
		string json = JsonUtility.ToJson(store, Debug.isDebugBuild);
		// Each save overwrites the whole file, including the entries of every role held in the
		// saved object.
		File.WriteAllText(path, json);
        Debugger.Log("Union conversations store saved to : " + path);
    }

	public static T Load<T>()
	{
		string path = Application.persistentDataPath + "/" + PERSISTENT_FILE_NAME;
		if (File.Exists(path))
		{
			string json = File.ReadAllText(path);
			Debugger.Log("Union conversations store loaded from : " + path);
			return JsonUtility.FromJson<T>(json);
		}
		else
		{
			Debugger.Log("Union conversations store file does not exist");
			return default(T);
		}
	}
}
