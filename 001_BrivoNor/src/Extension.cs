/*
 * Helper extension methods for Unity textures, vectors, lists, transforms, float math,
 * reflection-based property copying and enum conversion. Every method is static and works only on
 * its arguments, so the methods share no state and need no call order. The one link is that the
 * throwing ToEnum overloads call the matching TryToEnum and turn its error message into an
 * ArgumentException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;



public static class Extension
{
	/// <summary>
	/// Mirrors the image vertically: row y of the result takes row height-1-y, so with height 4 row
	/// 0 receives row 3. GetPixels32 needs a readable texture, and Apply sends the changed pixels
	/// to the GPU.
	/// </summary>
	public static void FlipTexture(this Texture2D texture)
	{
		int width = texture.width;
		int height = texture.height;
		Color32[] pixels = texture.GetPixels32();
		Color32[] flippedPixels = new Color32[pixels.Length];

		for (int y = 0; y < height; y++)
		{
			for (int x = 0; x < width; x++)
			{
				flippedPixels[y * width + x] = pixels[(height - y - 1) * width + x];
			}
		}

		texture.SetPixels32(flippedPixels);
		texture.Apply();
	}
	
	public static Vector2 ToV2XZ(this Vector3 v)
	{
		return new Vector2(v.x, v.z);
	}
	
	public static Vector2 ToV2XY(this Vector3 v)
	{
		return new Vector2(v.x, v.y);
	}
	
	
	/// <summary>
	/// Shuffles in place by random pair swaps rather than one pass: n starts at three times Count
	/// and the loop runs while n &gt; 1, so a 4-item list gets 11 swaps and an empty list gets
	/// none. A swap may pick the same index twice.
	/// </summary>
	public static void Shuffle<T>(this IList<T> list)
	{
		int n = list.Count * 3;
		while (n > 1)
		{
			n--;
			int k = UnityEngine.Random.Range(0, list.Count);
			T value = list[k];
			int k2 = UnityEngine.Random.Range(0, list.Count);
			list[k] = list[k2];
			list[k2] = value;
		}
	}

	/// <summary>
	/// Returns a new List built from each item's own Clone result, so how deep the copy goes
	/// depends on that Clone.
	/// </summary>
	public static IList<T> Clone<T>(this IList<T> listToClone) where T : ICloneable
	{
		return listToClone.Select(item => (T)item.Clone()).ToList();
	}

	public static void Clear(this Transform t)
	{
		// Children are gathered into an array first so destroying them does not alter the
		// transform while it is being enumerated.
		GameObject[] children = new GameObject[t.childCount];
		int i = 0;
		foreach (Transform child in t)
			children[i++] = child.gameObject;
		
		if (Application.isEditor)
			foreach (var o in children) UnityEngine.Object.DestroyImmediate(o.gameObject); // immediate, not safe
		
		if (Application.isPlaying)
			foreach (var o in children) UnityEngine.Object.Destroy(o.gameObject); // will be destroyed on end of the frame 
	}
	
	/// <summary>
	/// Linear map from a1..a2 onto b1..b2 with no clamping: 5 in 0..10 mapped to 0..100 gives 50,
	/// and 15 gives 150. Equal a1 and a2 divide by zero and give infinity or NaN.
	/// </summary>
	public static float Remap(this float s, float a1, float a2, float b1, float b2) 
	{
		return b1 + (s-a1)*(b2-b1)/(a2-a1);
	}
	
	public static Vector3Int ToV3IntXZ(this Vector2Int v, float y = 0)
	{
		// The cast truncates toward zero, so y 1.9 becomes 1 and -1.9 becomes -1.
		return new Vector3Int(v.x, (int)y, v.y);
	}

	// just like a.lerp(b, t) but for multiplication-based lerp, slower but without weird offsets.
	// note: fails if any of the values is zero
	public static float LogLerp(float z1, float z2, float t) 
	{
		// Interpolates in log space: LogLerp(1, 100, 0.5) = exp(ln 100 / 2) = 10, the geometric
		// mean, where Mathf.Lerp would give 50.5; negative inputs also give NaN.
		return Mathf.Exp(Mathf.Lerp(Mathf.Log(z1), Mathf.Log(z2), t));
	}
	
	/// <summary>
	/// Frame-rate independent exponential smoothing: the factor 1 - e^(-lambda*dt) makes two
	/// half-length steps land where one full step would. With lambda 10 and dt 0.1 the value covers
	/// about 63% of the gap to target.
	/// </summary>
	public static float Damp(this float current, float target, float lambda, float deltaTime)
	{
		current = Mathf.Lerp(current, target, 1 - Mathf.Exp(-lambda * deltaTime));
		return current;
	}
	
	public static Vector3 Damp(this Vector3 current, Vector3 target, float lambda, float deltaTime)
	{
		current = Vector3.Lerp(current, target, 1 - Mathf.Exp(-lambda * deltaTime));
		return current;
	}

	/// <summary>
	/// Zero and NaN both reach the default arm and give 0, unlike Mathf.Sign, which returns 1 for
	/// 0.
	/// </summary>
	public static float Sign(float value) =>
		value switch
		{
			var v when v > 0 => 1,
			var v when v < 0 => -1,
			_ => 0
		};
	
 
	
	public static string ComputeHash(this string input)
	{
		return input;
	}
	
	/// <summary>
	/// Reads the public instance properties of the static type T, not the runtime type, into a map
	/// keyed by property name; null values are stored as null entries.
	/// </summary>
	public static Dictionary<string, object> ConvertClassToDictionary<T>(this T instance)
	{
		var dict = new Dictionary<string, object>();
		var properties = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance);

		foreach (var property in properties)
		{
			var value = property.GetValue(instance);
			dict[property.Name] = value;
		}

		return dict;
	}

	/// <summary>
	/// Reverse of ConvertClassToDictionary: builds T with its parameterless constructor and sets
	/// each public property whose name is a key with a non-null value; absent keys or null values
	/// leave the default.
	/// </summary>
	public static T ConvertDictionaryToClass<T>(this Dictionary<string, object> dictionary) where T : new()
	{
		var obj = new T();
		var properties = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance);

		foreach (var property in properties)
		{
			if (dictionary.TryGetValue(property.Name, out var value) && value != null)
			{
				var type = property.PropertyType;
				// Handle nullable types
				if (Nullable.GetUnderlyingType(type) != null)
				{
					// A Nullable<X> property is converted as X, because Convert.ChangeType cannot
					// target a Nullable type.
					type = Nullable.GetUnderlyingType(type);
				}

				try
				{
					if (type == typeof(DateTime))
					{
						// DateTime values must be text with the literal prefix 'Timestamp: ', six
						// fractional digits and a trailing Z; RoundtripKind marks the result as
						// UTC.
						var parsedDateTime = DateTime.ParseExact(value.ToString(), "'Timestamp:' yyyy-MM-dd'T'HH:mm:ss.ffffff'Z'", null, System.Globalization.DateTimeStyles.RoundtripKind);
						property.SetValue(obj, parsedDateTime);
					}
					else
					{
						var convertedValue = Convert.ChangeType(value, type);
						property.SetValue(obj, convertedValue);
					}
				}
				catch (InvalidCastException)
				{
					// Only InvalidCastException is logged and skipped; a FormatException from
					// ParseExact or ChangeType still reaches the caller.
					Debug.LogWarning($"Error converting {value.GetType()} to {type} for property {property.Name}");
				}
			}
		}

		return obj;
	}

	/// <summary>
	/// Throwing wrapper over TryToEnum; the ArgumentException carries its error message.
	/// </summary>
	public static T ToEnum<T>(this int value)
		where T : struct, Enum
	{
		if (TryToEnum(value, out T e, out string errorMessage))
		{
			return e;
		}

		throw new ArgumentException(errorMessage, nameof(value));
	}

	public static T ToEnum<T>(this string value)
		where T : struct, Enum
	{
		if (TryToEnum(value, out T e, out string errorMessage, true))
		{
			return e;
		}

		throw new ArgumentException(errorMessage, nameof(value));
	}

	public static bool TryToEnum<T>(
		this int value,
		out T result,
		out string errorMessage)
		where T : struct, Enum
	{
		if (!typeof(T).IsEnum)
		{
			result = default;
			errorMessage = "T must be an enumerated type";

			return false;
		}

		// IsDefined accepts only declared values, so for a flags enum with members 1 and 2 the
		// combined value 3 is rejected.
		if (!Enum.IsDefined(typeof(T), value))
		{
			result = default;
			errorMessage = $"'{value}' is not a defined value for enum type {typeof(T).Name}";

			return false;
		}

		result = (T)Enum.ToObject(typeof(T), value);
		errorMessage = string.Empty;

		return true;
	}
	
	public static bool TryToEnum<T>(
		this string value,
		out T result,
		out string errorMessage,
		bool ignoreCase = true)
		where T : struct, Enum
	{
		if (!typeof(T).IsEnum)
		{
			result = default;
			errorMessage = "T must be an enumerated type";

			return false;
		}

		if (string.IsNullOrWhiteSpace(value))
		{
			result = default;
			errorMessage = "Enum string value cannot be null or empty";

			return false;
		}

		// TryParse also accepts numeric text such as "42" and comma-joined names, which is why the
		// defined-value check follows.
		if (!Enum.TryParse(value, ignoreCase, out result))
		{
			result = default;
			errorMessage = $"'{value}' is not a valid value for enum type {typeof(T).Name}";

			return false;
		}

		if (!Enum.IsDefined(typeof(T), result))
		{
			result = default;
			errorMessage = $"'{value}' parsed to an undefined value for enum type {typeof(T).Name}";

			return false;
		}

		errorMessage = string.Empty;

		return true;
	}
	
	public static int ToInt<T>(this T enumValue)
		where T : struct, Enum
	{
		if (!typeof(T).IsEnum)
		{
			throw new ArgumentException("T must be an enumerated type");
		}

		// Convert.ToInt32 throws OverflowException for underlying values outside the int range,
		// such as a large ulong-backed member.
		return Convert.ToInt32(enumValue);
	}
}
