/*
 * Turns received packets back into message objects. Packets with protocalID 10352 carry UTF-8 JSON
 * holding a msg_id and a msg body, parsed with Unity's JsonUtility into the type registered for
 * that ID; all others are read as binary, where ReadObject creates the registered type and fills
 * its fields in the order LightMessageRegister returns them. ReadTypeValue picks the byte layout
 * from each field's type and attributes and advances a shared offset, recursing into ReadArray,
 * ReadVector2Array and ReadObject for nested data, so field order and attributes must match what
 * the encoder wrote. Lookup and parse failures are logged and yield null.
 */
using System;
using System.Text;
using System.Reflection;
using UnityEngine;
namespace LightNet{
    public static class LightMessageDecoder{
        public static object UnPackMessage(BinaryPacket packet) {
            object msg= null;
            // 10352 is the only protocol ID decoded as JSON; only the first packet.Length bytes
            // are read as text, while the binary path is given the whole data array.
            if(packet.protocalID== 10352){
                byte[] buffer = packet.data;
                string m_Json = Encoding.UTF8.GetString(buffer, 0, packet.Length);
                msg = UnPackJson(m_Json);
            }else{
                msg = UnPackBinary(packet.protocalID,packet.data);
            }
            return msg;
        }
		static object UnPackJson(string json){
            try {
                // Expects an object such as {"msg_id":12,"msg":{...}}; a missing key, a
                // non-numeric ID or a document that is not an object throws and lands in the catch
                // below.
                var jsonObj = SimpleJson.SimpleJson.DeserializeObject(json) as SimpleJson.JsonObject;            
                ushort msgID = ushort.Parse(jsonObj["msg_id"].ToString());       
                // Only IDs registered in LightMessageRegister can be decoded; others are logged
                // and produce null.
                if (LightMessageRegister.MessageID2Type.ContainsKey(msgID)){
                    string strmsg =jsonObj["msg"].ToString();
                    var type = LightMessageRegister.MessageID2Type[msgID];
                    // The msg value is turned back into JSON text and handed to JsonUtility, which
                    // fills the registered type's serializable fields.
                    object obj = JsonUtility.FromJson(strmsg, type);
                    if (obj==null && Debugger.IsWarningLevel)
                        Debugger.LogWarning("Message deserialize failed:" + msgID);
                    return obj;
                }
                else{
                    if (Debugger.IsWarningLevel) Debugger.LogWarning("Message is not registed:" + msgID);
                    return null;
                }
            }catch (Exception e){
                if (Debugger.IsWarningLevel) Debugger.LogWarning("Invalid message from server:" + json + "\n"+ e);
                return null;
            }
		}
	
		/// <summary>
		/// Reads from offset 0 and relies on the registered field layout to know where the message
		/// ends; any exception, such as reading past the end of data, is logged and turns into
		/// null.
		/// </summary>
		static object UnPackBinary(ushort msgID,byte[] data) {
	
            try {
                if (LightMessageRegister.MessageID2Type.ContainsKey(msgID)){
                    var type = LightMessageRegister.MessageID2Type[msgID];
                    int offset = 0;
                    object obj =ReadObject(type, data, ref offset);
                    if (obj==null && Debugger.IsWarningLevel)
                        Debugger.LogWarning("Message deserialize failed:" + type.Name);
                    return obj;
                }
                else{
                    if (Debugger.IsWarningLevel) Debugger.LogWarning("Message is not registed:" + msgID);
                    return null;
                }
            }catch (Exception e){
                if (Debugger.IsWarningLevel) Debugger.LogWarning("Invalid message from server:" + msgID + "\n"+ e);
                return null;
            }
		}

		#region Static Functions
		/// <summary>
		/// offset is taken by value, so the caller does not learn how many bytes were consumed.
		/// </summary>
		public static T Deserialize<T>(byte[] data, int offset = 0){
			Type type = typeof(T);
			object value = ReadObject(type, data, ref offset);		
            
            if (value==null && Debugger.IsWarningLevel)
                Debugger.LogWarning("Deserialize failed:" + type.Name);
            return (T)value;
        }

		static object ReadObject(Type type, byte[] data, ref int offset){
			// Needs a struct or a public parameterless constructor. Each field is read straight
			// after the previous one, so adding, removing or reordering a field in the message
			// class shifts every later value.
			object obj = Activator.CreateInstance (type);
			var fields = LightMessageRegister.GetFieldInfoList(type);
            foreach (var field in fields){
                var customAttributes = LightMessageRegister.GetCustomAttributes(field);
                object value=ReadTypeValue(data, ref offset,field.FieldType, customAttributes);
                field.SetValue(obj,value);
            }
			return obj;
		}

        /// <summary>
        /// Checks run in order, so Vector2[] is matched before the general array branch, and any
        /// other serializable class or struct falls through to a nested ReadObject. An unsupported
        /// type is logged, returns null and leaves offset unchanged.
        /// </summary>
        static object ReadTypeValue(byte[] data, ref int offset, Type field_type, object[] customAttributes) {
            object value = null;
            if (field_type == typeof(int)) {
                value = BitConverter.ToInt32(data, offset);
                offset += 4;
            }
            else if (field_type == typeof(short)) {
                value = BitConverter.ToInt16(data, offset);
                offset += 2;
            }
            else if (field_type == typeof(long)) {
                value = BitConverter.ToInt64(data, offset);
                offset += 8;
            }
            else if (field_type == typeof(uint)) {
                value = BitConverter.ToUInt32(data, offset);
                offset += 4;
            }
            else if (field_type == typeof(ushort)) {
                value = BitConverter.ToUInt16(data, offset);
                offset += 2;
            }
            else if (field_type == typeof(ulong)){
                value = BitConverter.ToUInt64(data, offset);
                offset += 8;
            }
            else if (field_type == typeof(string))
                value = ReadString(data, ref offset,customAttributes);
            else if (field_type == typeof(float))
                value = ReadFloat(data, ref offset,customAttributes);
            else if (field_type == typeof(double)) {
                value = BitConverter.ToDouble(data, offset);
                offset += 8;
            }
            else if (field_type == typeof(bool)) {
                // One byte; any nonzero value reads as true.
                value = BitConverter.ToBoolean(data, offset);
                offset += 1;
            }
            else if (field_type == typeof(byte)) {
                value = data[offset];
                offset += 1;
            }
            else if (field_type == typeof(Vector2)) {
                value = new Vector2() {
                    x = ReadFloat(data, ref offset,customAttributes),
                    y = ReadFloat(data, ref offset,customAttributes)
                };
            }
            else if (field_type == typeof(Vector2[])) {
                value = ReadVector2Array(data, ref offset,customAttributes);
            }
            else if (field_type.IsArray) {
                value = ReadArray(field_type.GetElementType(), data, ref offset, customAttributes);
            }
            else if (field_type.IsSerializable){
                // Nested objects share the same offset, so their fields are read inline with no
                // length or marker in between.
                value = ReadObject(field_type, data, ref offset);
            }
            else {
                if (Debugger.IsWarningLevel) Debugger.LogWarning("Unsupported Type:" + field_type.Name);
            }
            return value;
        }

        /// <summary>
        /// Only one packing attribute is honoured, tried in the order UInt16, Int16, UInt16NoScale,
        /// Int16NoScale, Int8NoScale; WriteFloat uses the same order, so if a field carries several
        /// the same one wins on both sides. With none, a plain 4-byte float is read.
        /// </summary>
        static float ReadFloat(byte[] data, ref int offset,object[] customAttributes) {
            if(customAttributes!=null&& customAttributes.Length > 0){
                var attr = LightMessageRegister.GetAttribute<PackFloatAsUInt16>(customAttributes);
                if (attr != null) {
                    float val = attr.UnPack(BitConverter.ToUInt16(data, offset));
                    offset += 2;
                    return val;
                }

                var attr2 = LightMessageRegister.GetAttribute<PackFloatAsInt16>(customAttributes);
                if (attr2 != null) {
                    float val = attr2.UnPack(BitConverter.ToInt16(data, offset));
                    offset += 2;
                    return val;
                }

                var attr3 = LightMessageRegister.GetAttribute<PackFloatAsUInt16NoScale>(customAttributes);
                if (attr3 != null) {
                    float val = attr3.UnPack(BitConverter.ToUInt16(data, offset));
                    offset += 2;
                    return val;
                }

                var attr4 = LightMessageRegister.GetAttribute<PackFloatAsInt16NoScale>(customAttributes);
                if (attr4 != null) {
                    float val = attr4.UnPack(BitConverter.ToInt16(data, offset));
                    offset += 2;
                    return val;
                }

                var attr5 = LightMessageRegister.GetAttribute<PackFloatAsInt8NoScale>(customAttributes);
                if (attr5 != null) {
                    // The byte is reinterpreted as signed, so 255 reads as -1.
                    float val = attr5.UnPack((sbyte)data[offset]);
                    offset += 1;
                    return val;
                }
            }
            float rawVal = BitConverter.ToSingle(data, offset);
            offset += 4;
            return rawVal;
        }

        static string ReadString(byte[] data, ref int offset, object[] customAttributes) {
            if (customAttributes != null && customAttributes.Length > 0) {
                // A fixed-size string always consumes exactly size bytes; zero padding written by
                // the encoder is decoded too and stays in the string as '\0' characters.
                var attr = LightMessageRegister.GetAttribute<FixedSizeString>(customAttributes);
                if (attr != null) {
                    string fixStr = Encoding.UTF8.GetString(data, offset, attr.size);
                    offset += attr.size;
                    return fixStr;
                }
            }
            // Otherwise the string ends at the first zero byte: for bytes 'h','i',0 the loop finds
            // the zero at i = 2, str_length becomes 3, two bytes are decoded and offset moves past
            // the terminator.
            int str_length = 0;
            for (int i = 0; i < data.Length - offset; i++) {
                if (data[offset + i] == 0) {
                    str_length = i + 1;
                    break;
                }
            }
            if (str_length == 0) Debugger.LogWarning("String parse error");
            string str = Encoding.UTF8.GetString(data, offset, str_length - 1);
            offset += str_length;
            return str;
        }

        /// <summary>
        /// The count prefix is a ushort unless ArrayCountUseByte is present, allowing at most 65535
        /// or 255 elements. The field's attributes are passed to every element, so a float[] marked
        /// PackFloatAsInt16 reads each element as 2 bytes.
        /// </summary>
        static object ReadArray(Type element_type, byte[] data, ref int offset,object[] customAttributes) {
            int arrayLength = 0;
            var attr = LightMessageRegister.GetAttribute<ArrayCountUseByte>(customAttributes);
            if (attr == null) {
                // Unboxing as ushort matches the boxed type ReadTypeValue returns for
                // typeof(ushort); casting the box straight to int would throw.
                arrayLength = (ushort)ReadTypeValue(data, ref offset, typeof(ushort), customAttributes);

            }else {
                arrayLength = (byte)ReadTypeValue(data, ref offset, typeof(byte), customAttributes);
            }
            // A count of zero gives an empty array, not null.
            Array array =Array.CreateInstance(element_type, arrayLength);
            for (int i = 0; i < arrayLength; i++){
                var element_value=ReadTypeValue(data, ref offset, element_type, customAttributes);
                array.SetValue(element_value, i);
            }
            return array;
            
        }

		/// <summary>
		/// Same count prefix as ReadArray, then x and y for each element using the first packing
		/// attribute found, in the same order as ReadFloat; with PackFloatAsInt16 each vector takes
		/// 4 bytes, with no attribute 8.
		/// </summary>
		static Vector2[] ReadVector2Array(byte[] data,ref int offset,object[] customAttributes) {
            int length = 0;
            var attr = LightMessageRegister.GetAttribute<ArrayCountUseByte>(customAttributes);
            if (attr == null) {
                length = (ushort)ReadTypeValue(data, ref offset, typeof(ushort), customAttributes);

            }else {
                length = (byte)ReadTypeValue(data, ref offset, typeof(byte), customAttributes);
            }       
			Vector2[] array = new Vector2[length];

            if (customAttributes!=null&& customAttributes.Length > 0) {
                var attrUInt16 = LightMessageRegister.GetAttribute<PackFloatAsUInt16>(customAttributes);
                if (attrUInt16 != null) {
                    for (int i = 0; i < length; i++) {
                        Vector2 vec;
                        vec = new Vector2();
                        vec.x = attrUInt16.UnPack(BitConverter.ToUInt16(data, offset));
                        offset += 2;
                        vec.y = attrUInt16.UnPack(BitConverter.ToUInt16(data, offset));
                        offset += 2;
                        array[i] = vec;
                    }
                    return array;
                }

                var attrInt16 = LightMessageRegister.GetAttribute<PackFloatAsInt16>(customAttributes);
                if (attrInt16 != null) {
                    for (int i = 0; i < length; i++) {
                        Vector2 vec;
                        vec = new Vector2();
                        vec.x = attrInt16.UnPack(BitConverter.ToInt16(data, offset));
                        offset += 2;
                        vec.y = attrInt16.UnPack(BitConverter.ToInt16(data, offset));
                        offset += 2;
                        array[i] = vec;
                    }
                    return array;
                }

                var attrUInt16NoScale = LightMessageRegister.GetAttribute<PackFloatAsUInt16NoScale>(customAttributes);
                if (attrUInt16NoScale != null) {
                    for (int i = 0; i < length; i++) {
                        Vector2 vec;
                        vec = new Vector2();
                        vec.x = attrUInt16NoScale.UnPack(BitConverter.ToUInt16(data, offset));
                        offset += 2;
                        vec.y = attrUInt16NoScale.UnPack(BitConverter.ToUInt16(data, offset));
                        offset += 2;
                        array[i] = vec;
                    }
                    return array;
                }

                var attrInt16NoScale = LightMessageRegister.GetAttribute<PackFloatAsInt16NoScale>(customAttributes);
                if (attrInt16NoScale != null) {
                    for (int i = 0; i < length; i++) {
                        Vector2 vec;
                        vec = new Vector2();
                        vec.x = attrInt16NoScale.UnPack(BitConverter.ToInt16(data, offset));
                        offset += 2;
                        vec.y = attrInt16NoScale.UnPack(BitConverter.ToInt16(data, offset));
                        offset += 2;
                        array[i] = vec;
                    }
                    return array;
                }

                var attrInt8NoScale = LightMessageRegister.GetAttribute<PackFloatAsInt8NoScale>(customAttributes);
                if (attrInt8NoScale != null) {
                    for (int i = 0; i < length; i++) {
                        Vector2 vec;
                        vec = new Vector2();
                        vec.x = attrInt8NoScale.UnPack((sbyte)data[offset]);
                        offset += 1;
                        vec.y = attrInt8NoScale.UnPack((sbyte)data[offset]);
                        offset += 1;
                        array[i] = vec;
                    }
                    return array;
                }
            }

			// Unpacked path: two 4-byte floats per vector.
			for (int i = 0; i < length; i++) {
                Vector2 vec;
                vec = new Vector2();
                vec.x = BitConverter.ToSingle(data, offset);
				offset += 4;
				vec.y = BitConverter.ToSingle(data, offset);
				offset += 4;
				array[i] = vec;
			}			
			return array;
		}

	
		#endregion
    }
}
