/*
 * Serializes message objects for sending, mirroring the decoder. PackMessage looks up the type's
 * protocol ID: for 10352 it wraps the message and its ID into a JSON object, otherwise WriteObject
 * walks the registered fields in order and WriteTypeValue writes each one with the layout picked
 * from its type and attributes. Binary output goes through one static 64 KB buffer and writer
 * shared by every call, so a packed result stays valid only until the next binary pack.
 * PackMessageWWWForm builds a form body instead, for JSON messages only.
 */
using System;
using System.Text;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace LightNet{

    public static class LightMessageEncoder {
		static byte[] streamData;
		static MemoryStream stream;
		static BinaryWriter writer;
		/// <summary>
		/// A MemoryStream built on a fixed array cannot grow, so writing past 65536 bytes throws
		/// NotSupportedException.
		/// </summary>
		static LightMessageEncoder() {
			streamData = new byte[1024 * 64];
			stream = new MemoryStream(streamData);
			writer = new BinaryWriter(stream as Stream);
		}

        public static BinaryPacket PackMessage(object msg) {
			System.Type type = msg.GetType();
			BinaryPacket packet=new BinaryPacket();
            // Unregistered types are only logged, and the packet comes back without protocalID,
            // data or Length being set here.
            if (LightMessageRegister.MessageType2ID.ContainsKey(type)) {
                // A registered type is looked up in both MessageType2ID and MessageProtocal; the
                // protocol, not the message ID, decides between JSON and binary.
                ushort protocalID = LightMessageRegister.MessageProtocal[type];
                packet.protocalID = protocalID;
                if (protocalID == 10352) {
                    ushort msgID = LightMessageRegister.MessageType2ID[type];
                    string json = PackJsonMessageID(msgID, msg);                    
                    packet.data = Encoding.UTF8.GetBytes(json);
                    packet.Length = packet.data.Length;
                }else {
                    // data is the shared static buffer, not a copy, and only its first Length
                    // bytes belong to this message.
                    packet.data = PackBinary(msg,out packet.Length);
                }
            }
            else {
                LogUtility.LogWarning("Message is not registed:"+type.Name);
            }
            return packet;
        }

		/// <summary>
		/// msg_id is added for every registered type, but msg only for JSON protocols, so a binary
		/// message yields a form holding just its ID; msgID is 0 for unregistered types.
		/// </summary>
		public static WWWForm PackMessageWWWForm(object msg,out ushort msgID) {
			System.Type type = msg.GetType();
			WWWForm form=new WWWForm();
            if (LightMessageRegister.MessageType2ID.ContainsKey(type)) {
                msgID = LightMessageRegister.MessageType2ID[type];
                form.AddField("msg_id", msgID);
				ushort protocalID = LightMessageRegister.MessageProtocal[type];
				if (protocalID == 10352) {
					string json = SimpleJson.SimpleJson.SerializeObject(msg);
                    form.AddField("msg", json);
                }else {
                    LogUtility.Log("Binary WWWForm Content is not supported:"+type.Name);
                }
            }
            else {
                msgID = 0;
                LogUtility.LogWarning("Message is not registed:" + type.Name);
            }
            return form;
        }

		/// <summary>
		/// Produces the {"msg_id":..., "msg":...} shape that UnPackJson expects, taking
		/// JsonObject.ToString as the text.
		/// </summary>
		public static string PackJsonMessageID<T>(ushort msgID,T msg) {
			SimpleJson.JsonObject jsonObj=new SimpleJson.JsonObject();
			jsonObj["msg_id"] = msgID;
			jsonObj["msg"] = msg;
			return jsonObj.ToString();
		}

		static byte[] PackBinary(object obj,out int length) {
            // Rewinding is needed because the stream is reused; Position after writing then equals
            // this message's byte count, so stale bytes left by a longer earlier message are
            // ignored.
            writer.Seek(0, SeekOrigin.Begin);
            WriteObject(writer, obj);
			length = (int)stream.Position;
			return streamData;		
		}

        /// <summary>
        /// Uses the same field list as the decoder's ReadObject, so field order defines the wire
        /// layout; nested objects are written inline.
        /// </summary>
        static void WriteObject(BinaryWriter bw,object obj) {
            Type type = obj.GetType();
            var fields = LightMessageRegister.GetFieldInfoList(type);
            for (int i = 0; i < fields.Count; i++){
                var field = fields[i];
                var customAttributes = LightMessageRegister.GetCustomAttributes(field);
                WriteTypeValue(bw, field.GetValue(obj), field.FieldType, customAttributes);
            }
        }


		/// <summary>
		/// Branch order mirrors ReadTypeValue. The IList&lt;Vector2&gt; test matches only a field
		/// declared with that interface type, so a Vector2[] field goes to the general array
		/// branch, one Vector2 element at a time.
		/// </summary>
		static void WriteTypeValue(BinaryWriter bw,object data,Type field_type,object[] customAttributes) {
			if (field_type == typeof(int))
                bw.Write((int)data);
            else if (field_type == typeof(short))
                bw.Write((short)data);
            else if (field_type == typeof(long))
                bw.Write((long)data);
            else if (field_type == typeof(uint))
                bw.Write((uint)data);
            else if (field_type == typeof(ushort))
                bw.Write((ushort)data);
            else if (field_type == typeof(ulong))
                bw.Write((ulong)data);
            else if (field_type == typeof(string))
                WriteString(bw,(string)data, customAttributes);
            else if (field_type == typeof(float))
                WriteFloat(bw,(float)data,customAttributes);
            else if (field_type == typeof(double))
                bw.Write((double)data);
            else if (field_type == typeof(bool))
                bw.Write((bool)data);
            else if (field_type == typeof(byte))
                bw.Write((byte)data);
            else if (field_type == typeof(Vector2)) {
                Vector2 vec = (Vector2)data;
                WriteFloat(bw,vec.x,customAttributes);
                WriteFloat(bw,vec.y,customAttributes);
            }
            else if (field_type == typeof(IList<Vector2>))
                WriteVector2Array(bw,(IList<Vector2>)data,customAttributes);
            else if (field_type.IsArray)
                WriteArray(bw,field_type.GetElementType(), (IList)data,customAttributes);
            else if (field_type.IsSerializable)
                WriteObject(bw,data);
            else {
                // Nothing is written for an unsupported type, so the layout continues directly
                // with the next field.
                LogUtility.LogWarning("Unsupported Type:"+field_type.Name);
            }
		}

        static void WriteString(BinaryWriter bw, string data,object[] customAttributes) {
            // null is written as an empty string.
            byte[] str_bytes = Encoding.UTF8.GetBytes(data ?? string.Empty);

            if (customAttributes != null && customAttributes.Length > 0) {
                var attr = LightMessageRegister.GetAttribute<FixedSizeString>(customAttributes);
                if (attr != null) {
                    // Pads with zero bytes or cuts to exactly size bytes: "hi" with size 4 becomes
                    // its two bytes followed by two zeros.
                    Array.Resize(ref str_bytes, attr.size);
                    bw.Write(str_bytes);
                    return;
                }
            }
            // Variable-length strings end with a single zero byte, which ReadString searches for;
            // "hi" takes 3 bytes.
            bw.Write(str_bytes);
            bw.Write((byte)0);
            return;
        }

        /// <summary>
        /// Attribute checks run in the same order as ReadFloat so both sides pick the same layout;
        /// with none, 4 raw float bytes are written.
        /// </summary>
        static void WriteFloat(BinaryWriter bw, float v,object[] customAttributes) {
            if (customAttributes!=null && customAttributes.Length > 0) {
                var attr = LightMessageRegister.GetAttribute<PackFloatAsUInt16>(customAttributes);
                if (attr!=null) {
                    ushort val = attr.Pack(v);
                    bw.Write(val);
                    return;
                }

                var attr2 = LightMessageRegister.GetAttribute<PackFloatAsInt16>(customAttributes);
                if (attr2 != null) {
                    short val = attr2.Pack(v);
                    bw.Write(val);
                    return;
                }

                var attr3 = LightMessageRegister.GetAttribute<PackFloatAsUInt16NoScale>(customAttributes);
                if (attr3 != null) {
                    ushort val = attr3.Pack(v);
                    bw.Write(val);
                    return;
                }

                var attr4 = LightMessageRegister.GetAttribute<PackFloatAsInt16NoScale>(customAttributes);
                if (attr4 != null) {
                    short val = attr4.Pack(v);
                    bw.Write(val);
                    return;
                }

                var attr5 = LightMessageRegister.GetAttribute<PackFloatAsInt8NoScale>(customAttributes);
                if (attr5 != null) {
                    // BinaryWriter writes an sbyte as one byte.
                    sbyte val = attr5.Pack(v);
                    bw.Write(val);
                    return;
                }
            }
            bw.Write(v);
        }


        static void WriteVector2Array(BinaryWriter bw, IList<Vector2> data,object[] customAttributes) {
            // The count goes out as a 4-byte int through BinaryWriter.Write(int).
            bw.Write(data.Count);

            if (customAttributes != null && customAttributes.Length > 0) {
                var attrUInt16 = LightMessageRegister.GetAttribute<PackFloatAsUInt16>(customAttributes);
                if (attrUInt16 != null) {
                    for (int i = 0; i < data.Count; i++) {
                        bw.Write(attrUInt16.Pack(data[i].x));
                        bw.Write(attrUInt16.Pack(data[i].y));
                    }
                    return;
                }

                var attrInt16 = LightMessageRegister.GetAttribute<PackFloatAsInt16>(customAttributes);
                if (attrInt16 != null) {
                    for (int i = 0; i < data.Count; i++) {
                        bw.Write(attrInt16.Pack(data[i].x));
                        bw.Write(attrInt16.Pack(data[i].y));
                    }
                    return;
                }

                var attrUInt16NoScale = LightMessageRegister.GetAttribute<PackFloatAsUInt16NoScale>(customAttributes);
                if (attrUInt16NoScale != null) {
                    for (int i = 0; i < data.Count; i++) {
                        bw.Write(attrUInt16NoScale.Pack(data[i].x));
                        bw.Write(attrUInt16NoScale.Pack(data[i].y));
                    }
                    return;
                }

                var attrInt16NoScale = LightMessageRegister.GetAttribute<PackFloatAsInt16NoScale>(customAttributes);
                if (attrInt16NoScale != null) {
                    for (int i = 0; i < data.Count; i++) {
                        bw.Write(attrInt16NoScale.Pack(data[i].x));
                        bw.Write(attrInt16NoScale.Pack(data[i].y));
                    }
                    return;
                }

                var attrInt8NoScale = LightMessageRegister.GetAttribute<PackFloatAsInt8NoScale>(customAttributes);
                if (attrInt8NoScale != null) {
                    for (int i = 0; i < data.Count; i++) {
                        bw.Write(attrInt8NoScale.Pack(data[i].x));
                        bw.Write(attrInt8NoScale.Pack(data[i].y));
                    }
                    return;
                }
            }

            for (int i = 0; i < data.Count; i++) {
                bw.Write(data[i].x);
                bw.Write(data[i].y);
            }
        }

        /// <summary>
        /// Prefixes the count as one byte when ArrayCountUseByte is present, otherwise as a ushort,
        /// then writes every element with the field's own attributes, as ReadArray expects.
        /// </summary>
        static void WriteArray(BinaryWriter bw,Type element_type, IList data,object[] customAttributes) {
            var attr = LightMessageRegister.GetAttribute<ArrayCountUseByte>(customAttributes);
            if (attr != null) {
                bw.Write((byte)data.Count);
            } else {
                bw.Write((ushort)data.Count);
            }
            for (int i = 0; i < data.Count; i++) {
                WriteTypeValue(bw, data[i], element_type,customAttributes);
            }
        }
    }
}
