/*
 * Typed read helpers for Hashtable data, each reading one key. Numbers stored as strings are
 * parsed, while nested objects, lists and arrays are cast with as, so a value of the wrong type
 * gives null instead of an exception.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace Utils.Data {
	public static class HashtableExtension
	{
		public static bool ParseBoolean(this Hashtable table, string key) {
			// This unboxing cast throws if the key is missing (null) or if the stored value is not
			// a boxed bool.
			return (bool)table[key];
		}
		public static int ParseInt(this Hashtable table, string key ) {
			int rv = 0;
			// Returns 0 when the value is missing, is not a string, or does not parse, e.g. "12a"
			// gives 0.
			int.TryParse( table[key] as string, out rv);
			return rv;
		}
		public static bool TryParseInt(this Hashtable table, string key , out int rv) {
			return int.TryParse( table[key] as string, out rv);
		}
		public static float ParseFloat(this Hashtable table, string key ) {
			// Numbers in data have a dot as decimal separator, whatever the device's culture. A
			// missing key throws.
			return float.Parse( table[key] as string, CultureInfo.InvariantCulture );
		}
		public static decimal ParseDecimal (this Hashtable table, string key ) {
			return decimal.Parse( table[key] as string, CultureInfo.InvariantCulture );
		}
		public static string ParseString (this Hashtable table, string key ) {
			return table[key] as string;
		}
		public static Hashtable ParseObject (this Hashtable table, string key ) {
			return table[key] as Hashtable;
		}
		public static List<T> ParseList<T> (this Hashtable table, string key ) {
			// The stored object must be exactly List<T>: a List<object> read with
			// ParseList<string> returns null.
			return table[key] as List<T>;
		}
		public static ArrayList ParseArray (this Hashtable table, string key ) {
			return table[key] as ArrayList;
		}
		public static DateTime ParseDateTime(this Hashtable table, string key){
			// Parses with the device's current culture, unlike the float and decimal helpers, and
			// throws ArgumentNullException if the value is missing.
			return DateTime.Parse( table[key] as string);
		}
	}
}
