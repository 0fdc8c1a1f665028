// Replacement for the outside library Kernys.Bson: BSON documents read with Newtonsoft.Json.Bson into BSONObject/BSONValue.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Newtonsoft.Json.Bson;
using Newtonsoft.Json.Linq;

namespace Kernys.Bson
{
	/// <summary>
	/// One value of a document: a number, a text, or (as BSONObject) a document of named values.
	/// </summary>
	public class BSONValue
	{
		private object m_value;

		public BSONValue(object value)
		{
			m_value = value;
		}

		public virtual BSONValue this[string key]
		{
			get { throw new InvalidOperationException("BSONValue is not a document"); }
			set { throw new InvalidOperationException("BSONValue is not a document"); }
		}

		public virtual bool ContainsKey(string key)
		{
			return false;
		}

		public double doubleValue
		{
			get { return Convert.ToDouble(m_value, CultureInfo.InvariantCulture); }
		}

		public int int32Value
		{
			get { return m_value is double ? (int)(double)m_value : Convert.ToInt32(m_value, CultureInfo.InvariantCulture); }
		}

		public string stringValue
		{
			get { return Convert.ToString(m_value, CultureInfo.InvariantCulture); }
		}

		public static explicit operator int(BSONValue v) { return v.int32Value; }
		public static explicit operator float(BSONValue v) { return (float)v.doubleValue; }
		public static explicit operator double(BSONValue v) { return v.doubleValue; }
		public static explicit operator string(BSONValue v) { return v.stringValue; }

		public static implicit operator BSONValue(int v) { return new BSONValue(v); }
		public static implicit operator BSONValue(float v) { return new BSONValue((double)v); }
		public static implicit operator BSONValue(double v) { return new BSONValue(v); }
		public static implicit operator BSONValue(string v) { return new BSONValue(v); }
	}

	/// <summary>
	/// A document: values by key (a BSON array becomes a document keyed "0", "1", ...).
	/// </summary>
	public class BSONObject : BSONValue
	{
		private Dictionary<string, BSONValue> m_items = new Dictionary<string, BSONValue>();

		public BSONObject() : base(null)
		{
		}

		public override BSONValue this[string key]
		{
			get { return m_items[key]; }
			set { m_items[key] = value; }
		}

		public override bool ContainsKey(string key)
		{
			return m_items.ContainsKey(key);
		}
	}

	public static class SimpleBSON
	{
		public static BSONObject Load(byte[] buf)
		{
			using (BsonDataReader reader = new BsonDataReader(new MemoryStream(buf)))
			{
				return (BSONObject)FromToken(JToken.ReadFrom(reader));
			}
		}

		private static BSONValue FromToken(JToken token)
		{
			if (token is JObject)
			{
				BSONObject obj = new BSONObject();
				foreach (JProperty p in ((JObject)token).Properties())
				{
					obj[p.Name] = FromToken(p.Value);
				}
				return obj;
			}
			if (token is JArray)
			{
				// Kernys.Bson decodes a BSON array into its own BSONArray type, but this stub
				// builds a BSONObject keyed by index instead, so elements can be reached only by
				// string key, as arr["0"].
				BSONObject arr = new BSONObject();
				JArray a = (JArray)token;
				for (int i = 0; i < a.Count; i++)
				{
					arr[i.ToString()] = FromToken(a[i]);
				}
				return arr;
			}
			return new BSONValue(((JValue)token).Value);
		}
	}
}
