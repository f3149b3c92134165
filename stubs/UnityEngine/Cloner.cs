// Stand-in for Unity's Instantiate: copies a GameObject hierarchy with its components' serialized fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Cloner
	{
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null)
			{
				Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
				CopyFields(original, copy, new Dictionary<Object, Object>());
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject clone = null;
			Engine.Batch(() =>
			{
				bool was = Engine.BuildingAsset;
				Engine.BuildingAsset = true;
				try { clone = CloneTree(source, null, map); }
				finally { Engine.BuildingAsset = was; }
				foreach (KeyValuePair<Object, Object> pair in map.ToList())
					if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
				clone.name = source.name + "(Clone)";
				clone.transform.localPosition = position ?? source.transform.position;
				clone.transform.localRotation = rotation ?? source.transform.rotation;
				// A zero quaternion (new Quaternion()) is normalized to identity, as Unity's transform does.
				Quaternion q = clone.transform.localRotation;
				if (q.x == 0f && q.y == 0f && q.z == 0f && q.w == 0f) clone.transform.localRotation = Quaternion.identity;
				clone.transform.localScale = source.transform.localScale;
				if (!was)
				{
					foreach (GameObject g in Engine.Subtree(clone)) g.asset = false;
					Engine.roots.Add(clone);
				}
				Engine.ActivationChanged(Engine.Subtree(clone), new List<GameObject>());
			});
			return original is GameObject ? clone : map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name);
			go.tag = source.tag; go.layer = source.layer;
			if (!source.activeSelf) go.SetActive(false);
			map[source] = go;
			map[source.transform] = go.transform;
			if (parent != null) go.transform.SetParent(parent, false);
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.Attach(go);
				map[c] = copy;
			}
			foreach (Transform child in source.transform.children) CloneTree(child.gameObject, go.transform, map);
			return go;
		}

		static bool Serialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsLiteral || f.IsInitOnly || f.IsNotSerialized) return false;
			return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
		}

		internal static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != null && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (Serialized(f) && Copyable(f.FieldType)) f.SetValue(to, Copy(f.GetValue(from), map));
		}

		/// <summary>
		/// Nested containers such as List&lt;List&lt;int&gt;&gt; or int[][] pass this test and get
		/// copied here, while Unity's serializer skips them.
		/// </summary>
		static bool Copyable(Type t)
		{
			if (t.IsArray) return t.GetArrayRank() == 1 && Copyable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Copyable(t.GetGenericArguments()[0]);
			return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || (t.IsClass && t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t));
		}

		/// <summary>
		/// A null field stays null here, and a class instance is copied as its runtime type.
		/// Unity's serializer instead gives a null field of a serializable class a new instance and
		/// copies the value as the field's declared type.
		/// </summary>
		static object Copy(object value, Dictionary<Object, Object> map)
		{
			if (value == null || value is string || value.GetType().IsValueType) return value;
			Object obj = value as Object;
			if (obj != null) { Object mapped; return map.TryGetValue(obj, out mapped) ? mapped : obj; }
			Array array = value as Array;
			if (array != null)
			{
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(Copy(array.GetValue(i), map), i);
				return copy;
			}
			IList list = value as IList;
			if (list != null && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(Copy(item, map));
				return copy;
			}
			object clone = Activator.CreateInstance(value.GetType(), true);
			CopyFields(value, clone, map);
			return clone;
		}
	}
}
