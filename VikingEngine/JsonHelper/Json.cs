/*
 * Converts between .NET values and Newtonsoft JObject trees in both directions. Whole objects go
 * through Make(this object) and come back through Unmake<T>, and JSON text is parsed by Make(this
 * string). Flat key/value objects are built by the Make overloads, which take from zero to 30
 * key/value pairs, and read back by the keyed Unmake overloads, which take from one to 30 keys.
 * Each keyed reader hands its keys to ParseJObject one after another and folds every per-key
 * result into the single bool that leads the returned tuple. The private helpers CustomParser and
 * ChangeType coerce a value to a runtime Type: they apply a string-to-Guid rule and a
 * JObject-to-string rule first, then fall back to Convert.ChangeType. The class holds no state,
 * and every call builds or reads its own JObject.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;

namespace JsonHelper
{
    public static partial class Json
    {
        /// <summary>
        /// Serializes the public members of any object into a new JObject with Newtonsoft's default
        /// serializer. The result must be a JSON object. A value that serializes to a plain value
        /// or to an array, such as an int or a List&lt;int&gt;, makes JObject.FromObject throw an
        /// ArgumentException instead of returning. Json.Make(new { hp = 5 }) binds here, because
        /// the keyed Make overloads need at least two arguments, and gives {"hp":5}.
        /// </summary>
        public static JObject Make(this object obj)
        {
            // Overload resolution picks Make(this string) whenever the expression is typed string,
            // because that overload is more specific. So only a string held in a variable typed
            // object reaches this line. FromObject then throws, because a string serializes to a
            // plain value and not to an object.
            return JObject.FromObject(obj);
        }
        /// <summary>
        /// Converts a whole JObject into T in one step and is the counterpart of Make(this object).
        /// Every exception from the conversion is caught and turned into success = false. That
        /// includes a null json, because calling the instance method ToObject through a null
        /// reference throws inside the try.
        /// </summary>
        public static T Unmake<T>(this JObject json, out bool success)
        {
            // The flag starts true and only the catch clears it. So it is true exactly when
            // ToObject returned without throwing.
            success = true;
            try
            {
                // ToObject<T> can succeed and still leave members unset. With the default
                // settings, JSON properties that match no member are ignored, and members with no
                // matching property keep their default values. A true flag therefore means the
                // shapes were compatible, not that every field was present.
                return json.ToObject<T>();
            }
            catch (Exception)
            {
                success = false;
                // On failure the caller gets default(T): null for a reference type, or zero or
                // false for a value type, for example 0 for int. A successful read can return the
                // same value, so callers must branch on success and not on the value.
                return default(T);
            }
        }
        /// <summary>
        /// Applies one conversion rule in place. obj is replaced by converter(obj) only when the
        /// requested target equals the rule's to type and the runtime type of obj is exactly from.
        /// The check uses GetType equality, so a subclass of from does not match. When the rule
        /// does not apply, obj stays as it was, which lets ChangeType run several rules in a row
        /// and then test the outcome.
        /// </summary>
        private static void CustomParser(Type target, Type from, Type to, ref object obj, Func<object, object> converter)
        {
            // The && stops before obj.GetType() whenever target differs from to. So a null obj
            // only reaches GetType, and throws there, for a rule whose to type matches the target.
            if (target == to && obj.GetType() == from) obj = converter(obj);
        }
        /// <summary>
        /// Coerces obj to the runtime Type target and reports through success whether that worked.
        /// The two CustomParser rules run first. A value whose runtime type already equals target
        /// is then returned unchanged, and anything else is handed to Convert.ChangeType. obj must
        /// not be null, because the exact-type test calls GetType on it whatever the target is.
        /// </summary>
        private static object ChangeType(object obj, Type target, out bool success)
        {
            // Holds the input as passed in, for the catch to return. Each custom rule either
            // produces exactly the target type, and so leaves through the exact-match branch
            // below, or leaves obj as it was. So the catch only ever sees values that no rule
            // changed, and start then equals obj.
            var start = obj;
            // A string turns into a Guid only when Guid is the target. Convert.ChangeType has no
            // path for this, because Guid does not implement IConvertible, so without this rule a
            // Guid written by Make as a JSON string could not be turned back into a Guid. Text
            // that is no Guid stays text, and Convert.ChangeType then fails in the try below.
            CustomParser(target, typeof(string), typeof(Guid), ref obj, (a) => Guid.TryParse((string)a, out Guid guid) ? guid : a);
            // When the target is string and obj is a JObject, the object is written out as compact
            // JSON text with no indentation or line breaks, so an object spread over several lines
            // becomes {"a":1}. JObject does not implement IConvertible, so without this rule
            // Convert.ChangeType would throw InvalidCastException and the conversion would be
            // reported as failed. The result is a string and leaves through the exact-match branch
            // that follows.
            CustomParser(target, typeof(JObject), typeof(string), ref obj, (a) => ((JObject)a).ToString(Formatting.None));
            // An exact runtime-type match ends the method with no conversion. This covers values
            // that already have the target type, such as a boxed int 5 with target int, and every
            // output of the rules above. A value of a related type does not match: a boxed long 5
            // with target int falls through to Convert.ChangeType.
            if (obj.GetType() == target)
            {
                // A value of the target type is returned as it is, not converted again.
                success = true;
                return obj;
            }
            // Only Convert.ChangeType can throw below, and any exception it raises is caught and
            // reported through the flag.
            try
            {
                // success is set before the call because C# requires the out parameter to be
                // assigned on every path that returns. If the call throws, the catch overwrites it
                // with false.
                success = true;
                // Convert.ChangeType works through IConvertible and the current culture. A long 5
                // with target int gives 5, and the string "12" with target int gives 12. A double
                // 2.5 with target int gives 2, because Convert rounds halves to even. A long 300
                // with target byte throws OverflowException, since byte stops at 255, and "abc"
                // with target int throws FormatException. Parsing number text follows the current
                // culture's separators, so "1.5" read as double can give a different number on
                // machines set to other cultures.
                return Convert.ChangeType(obj, target);
            }
            catch (Exception)
            {
                // Any exception type, whether format, overflow or invalid cast, lands here in the
                // same way. The caller only learns that the conversion failed, not why.
                success = false;
                // On failure the caller gets the value unconverted, not a default. In the byte
                // case above, a long 300 comes back together with success = false. The returned
                // object then does not have the target type, so it must not be cast before the
                // flag is checked.
                return start;
            }
        }
        /// <summary>
        /// Parses JSON text into a JObject with the library's default reader settings. The text
        /// must hold exactly one JSON object at the top level. A top-level array or plain value
        /// such as "[1,2]" or "5", or malformed text, makes JObject.Parse throw
        /// JsonReaderException. Nothing here catches that, unlike Unmake&lt;T&gt;.
        /// </summary>
        public static JObject Make(this string str)
        {
            // With these defaults, whole numbers come back as tokens holding a long and fractional
            // numbers as tokens holding a double. ISO-8601 date strings come back as date tokens,
            // not as strings. So a value that was an int before being written out as text is read
            // back as a long-valued token.
            return JObject.Parse(str);
        }
        /// <summary>
        /// Reads one key and returns (success, value). Every keyed Unmake follows one pattern: each
        /// key is passed with its own out variable to ParseJObject, in argument order, and the bool
        /// it returns is folded into success. The type arguments appear only in the return type, so
        /// C# cannot infer them and each call must name them, as in json.Unmake&lt;int&gt;("hp").
        /// </summary>
        public static (bool, T0) Unmake<T0>(this JObject json,
            string key0)
        {
            // The flag can only move from true to false. So it comes back true exactly when every
            // ParseJObject call in the method returned true.
            bool success = true;
            T0 out0 = default(T0);
            // C# requires ParseJObject to assign out0 before it returns normally, whether or not
            // it succeeds. What a failed read leaves in the slot is up to ParseJObject, so callers
            // should test the flag before trusting the value.
            if (!ParseJObject(json, key0, out out0))
                success = false;
            // Callers usually deconstruct the result, as in var (ok, hp) = json.Unmake<int>("hp").
            // The bool always comes first and the value follows it.
            return (success, out0);
        }
        /// <summary>
        /// Two keys, two values: key0 fills T0, the second tuple element, and key1 fills T1, the
        /// third. json.Unmake&lt;int, string&gt;("hp", "name") on {"hp":5,"name":"axe"} gives
        /// (true, 5, "axe") when both reads succeed. The same key may be passed twice with
        /// different types, such as ("hp", "hp") as &lt;int, string&gt;; each read is independent
        /// of the other.
        /// </summary>
        public static (bool, T0, T1) Unmake<T0, T1>(this JObject json,
            string key0, string key1)
        {
            bool success = true;
            T0 out0 = default(T0);
            // A failed first read does not stop the second one. Both keys are always tried, so a
            // call still returns every value it could read even when the flag comes back false.
            if (!ParseJObject(json, key0, out out0))
                success = false;
            T1 out1 = default(T1);
            // This check has the same form as the one before it. A false from either read clears
            // the shared flag, and a later true never sets it back.
            if (!ParseJObject(json, key1, out out1))
                success = false;
            // Tuple order follows the order of the keys, not the order of properties in the JSON.
            // {"name":"axe","hp":5} read with ("hp", "name") still yields (true, 5, "axe").
            return (success, out0, out1);
        }
        /// <summary>
        /// Keys are read strictly left to right, key0 first. With three keys a caller writes var
        /// (ok, x, y, z) = json.Unmake&lt;float, float, float&gt;("x", "y", "z"). ok is false if
        /// any of the three reads fails, and the flag alone does not say which one.
        /// </summary>
        public static (bool, T0, T1, T2) Unmake<T0, T1, T2>(this JObject json,
            string key0, string key1, string key2)
        {
            bool success = true;
            T0 out0 = default(T0);
            // Each key has its own out slot, so a failed read of key0 cannot spill into out1 or
            // out2.
            if (!ParseJObject(json, key0, out out0))
                success = false;
            T1 out1 = default(T1);
            if (!ParseJObject(json, key1, out out1))
                success = false;
            T2 out2 = default(T2);
            if (!ParseJObject(json, key2, out out2))
                success = false;
            // ValueTuple is a struct, so the caller receives its own copy of this tuple. Values of
            // reference type inside it, such as strings or nested objects, are still the same
            // instances ParseJObject handed out.
            return (success, out0, out1, out2);
        }
        /// <summary>
        /// Each overload takes exactly as many keys as it has type parameters. Adding a key at a
        /// call site means changing the type arguments, the key list and the deconstruction
        /// together. A mismatch in counts either binds to a different overload or fails to compile.
        /// </summary>
        public static (bool, T0, T1, T2, T3) Unmake<T0, T1, T2, T3>(this JObject json,
            string key0, string key1, string key2, string key3)
        {
            bool success = true;
            T0 out0 = default(T0);
            // Only position ties a key to its slot. Swapping two keys of the same type, such as
            // ("hp", "mana") read as <int, int>, still compiles and silently swaps the two values.
            if (!ParseJObject(json, key0, out out0))
                success = false;
            T1 out1 = default(T1);
            if (!ParseJObject(json, key1, out out1))
                success = false;
            T2 out2 = default(T2);
            if (!ParseJObject(json, key2, out out2))
                success = false;
            T3 out3 = default(T3);
            if (!ParseJObject(json, key3, out out3))
                success = false;
            // Discards skip values a caller does not need, as in var (ok, _, _, _, level) =
            // json.Unmake<int, int, int, int>("a", "b", "c", "level"). All four keys are still
            // read and all four still count toward ok.
            return (success, out0, out1, out2, out3);
        }
        /// <summary>
        /// Five keys make five ParseJObject calls and a six-element tuple. This method never writes
        /// to json itself; it only passes the same instance to every call.
        /// </summary>
        public static (bool, T0, T1, T2, T3, T4) Unmake<T0, T1, T2, T3, T4>(this JObject json,
            string key0, string key1, string key2, string key3, string key4)
        {
            bool success = true;
            T0 out0 = default(T0);
            if (!ParseJObject(json, key0, out out0))
                success = false;
            T1 out1 = default(T1);
            if (!ParseJObject(json, key1, out out1))
                success = false;
            T2 out2 = default(T2);
            if (!ParseJObject(json, key2, out out2))
                success = false;
            T3 out3 = default(T3);
            if (!ParseJObject(json, key3, out out3))
                success = false;
            T4 out4 = default(T4);
            if (!ParseJObject(json, key4, out out4))
                success = false;
            // The flag is the first element, so the value for key i always sits at Item(i + 2).
            // Here the value for key4 is Item6.
            return (success, out0, out1, out2, out3, out4);
        }
        /// <summary>
        /// Six keys give a seven-element tuple, the largest that still fits one flat
        /// ValueTuple&lt;bool, T0, …, T5&gt; with no nested Rest.
        /// </summary>
        public static (bool, T0, T1, T2, T3, T4, T5) Unmake<T0, T1, T2, T3, T4, T5>(this JObject json,
            string key0, string key1, string key2, string key3, string key4, string key5)
        {
            bool success = true;
            T0 out0 = default(T0);
            if (!ParseJObject(json, key0, out out0))
                success = false;
            T1 out1 = default(T1);
            if (!ParseJObject(json, key1, out out1))
                success = false;
            T2 out2 = default(T2);
            if (!ParseJObject(json, key2, out out2))
                success = false;
            T3 out3 = default(T3);
            if (!ParseJObject(json, key3, out out3))
                success = false;
            T4 out4 = default(T4);
            if (!ParseJObject(json, key4, out out4))
                success = false;
            T5 out5 = default(T5);
            if (!ParseJObject(json, key5, out out5))
                success = false;
            // A named tuple type can be used on the receiving side, as in (bool ok, int a, int b,
            // int c, int d, int e, int f) r = json.Unmake<int, int, int, int, int, int>(…),
            // because tuple element names do not affect type identity.
            return (success, out0, out1, out2, out3, out4, out5);
        }
        /// <summary>
        /// Seven keys give eight elements. This is the first overload whose tuple nests: the
        /// compiler represents it as ValueTuple&lt;bool, T0, …, T5, ValueTuple&lt;T6&gt;&gt;, so
        /// the value for key6 lives in Rest.Item1. Item8 and deconstruction still work, because the
        /// compiler maps them onto Rest.
        /// </summary>
        public static (bool, T0, T1, T2, T3, T4, T5, T6) Unmake<T0, T1, T2, T3, T4, T5, T6>(this JObject json,
            string key0, string key1, string key2, string key3, string key4, string key5, string key6)
        {
            bool success = true;
            T0 out0 = default(T0);
            if (!ParseJObject(json, key0, out out0))
                success = false;
            T1 out1 = default(T1);
            if (!ParseJObject(json, key1, out out1))
                success = false;
            T2 out2 = default(T2);
            if (!ParseJObject(json, key2, out out2))
                success = false;
            T3 out3 = default(T3);
            if (!ParseJObject(json, key3, out out3))
                success = false;
            T4 out4 = default(T4);
            if (!ParseJObject(json, key4, out out4))
                success = false;
            T5 out5 = default(T5);
            if (!ParseJObject(json, key5, out out5))
                success = false;
            T6 out6 = default(T6);
            if (!ParseJObject(json, key6, out out6))
                success = false;
            // Code that sees the tuple only as a general ValueTuple, such as through reflection,
            // sees the nesting: it finds seven fields and a Rest holding the last value, not eight
            // flat fields.
            return (success, out0, out1, out2, out3, out4, out5, out6);
        }
        /// <summary>
        /// Eight keys give nine elements. The value for key7 is Item9, which the compiler stores as
        /// Rest.Item2, because Rest begins at element eight.
        /// </summary>
        public static (bool, T0, T1, T2, T3, T4, T5, T6, T7) Unmake<T0, T1, T2, T3, T4, T5, T6, T7>(this JObject json,
            string key0, string key1, string key2, string key3, string key4, string key5, string key6, string key7)
        {
            bool success = true;
            T0 out0 = default(T0);
            if (!ParseJObject(json, key0, out out0))
                success = false;
            T1 out1 = default(T1);
            if (!ParseJObject(json, key1, out out1))
                success = false;
            T2 out2 = default(T2);
            if (!ParseJObject(json, key2, out out2))
                success = false;
            T3 out3 = default(T3);
            if (!ParseJObject(json, key3, out out3))
                success = false;
            T4 out4 = default(T4);
            if (!ParseJObject(json, key4, out out4))
                success = false;
            T5 out5 = default(T5);
            if (!ParseJObject(json, key5, out out5))
                success = false;
            T6 out6 = default(T6);
            if (!ParseJObject(json, key6, out out6))
                success = false;
            T7 out7 = default(T7);
            if (!ParseJObject(json, key7, out out7))
                success = false;
            // The nested Rest here holds two values, T6 and T7. Deconstruction into nine variables
            // unpacks both levels.
            return (success, out0, out1, out2, out3, out4, out5, out6, out7);
        }
        /// <summary>
        /// Nine keys give ten elements. The value for key8 is Item10, stored as Rest.Item3. Nine
        /// ParseJObject calls run in order whatever the earlier calls returned.
        /// </summary>
        public static (bool, T0, T1, T2, T3, T4, T5, T6, T7, T8) Unmake<T0, T1, T2, T3, T4, T5, T6, T7, T8>(this JObject json,
            string key0, string key1, string key2, string key3, string key4, string key5, string key6, string key7, string key8)
        {
            bool success = true;
            T0 out0 = default(T0);
            if (!ParseJObject(json, key0, out out0))
                success = false;
            T1 out1 = default(T1);
            if (!ParseJObject(json, key1, out out1))
                success = false;
            T2 out2 = default(T2);
            if (!ParseJObject(json, key2, out out2))
                success = false;
            T3 out3 = default(T3);
            if (!ParseJObject(json, key3, out out3))
                success = false;
            T4 out4 = default(T4);
            if (!ParseJObject(json, key4, out out4))
                success = false;
            T5 out5 = default(T5);
            if (!ParseJObject(json, key5, out out5))
                success = false;
            T6 out6 = default(T6);
            if (!ParseJObject(json, key6, out out6))
                success = false;
            T7 out7 = default(T7);
            if (!ParseJObject(json, key7, out out7))
                success = false;
            T8 out8 = default(T8);
            if (!ParseJObject(json, key8, out out8))
                success = false;
            // Both the outer tuple and its Rest are copied into the caller's variable on return.
            // Nothing ties the caller's copy to any state kept here.
            return (success, out0, out1, out2, out3, out4, out5, out6, out7, out8);
        }
        /// <summary>
        /// Ten keys give eleven elements: the outer seven hold the flag and T0 to T5, and Rest
        /// holds T6 to T9 as Item8 to Item11.
        /// </summary>
        public static (bool, T0, T1, T2, T3, T4, T5, T6, T7, T8, T9) Unmake<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9>(this JObject json,
            string key0, string key1, string key2, string key3, string key4, string key5, string key6, string key7, string key8, string key9)
        {
            bool success = true;
            T0 out0 = default(T0);
            if (!ParseJObject(json, key0, out out0))
                success = false;
            T1 out1 = default(T1);
            if (!ParseJObject(json, key1, out out1))
                success = false;
            T2 out2 = default(T2);
            if (!ParseJObject(json, key2, out out2))
                success = false;
            T3 out3 = default(T3);
            if (!ParseJObject(json, key3, out out3))
                success = false;
            T4 out4 = default(T4);
            if (!ParseJObject(json, key4, out out4))
                success = false;
            T5 out5 = default(T5);
            if (!ParseJObject(json, key5, out out5))
                success = false;
            T6 out6 = default(T6);
            if (!ParseJObject(json, key6, out out6))
                success = false;
            T7 out7 = default(T7);
            if (!ParseJObject(json, key7, out out7))
                success = false;
            T8 out8 = default(T8);
            if (!ParseJObject(json, key8, out out8))
                success = false;
            T9 out9 = default(T9);
            if (!ParseJObject(json, key9, out out9))
                success = false;
            // For a ten-value read, the value for key9 is Item11, that is Rest.Item4.
            return (success, out0, out1, out2, out3, out4, out5, out6, out7, out8, out9);
        }
        /// <summary>
        /// Eleven keys give twelve elements, with Rest holding T6 to T10. A key that appears twice
        /// is read twice and fills two slots.
        /// </summary>
        public static (bool, T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10) Unmake<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10>(this JObject json,
            string key0, string key1, string key2, string key3, string key4, string key5, string key6, string key7, string key8, string key9, string key10)
        {
            bool success = true;
            T0 out0 = default(T0);
            if (!ParseJObject(json, key0, out out0))
                success = false;
            T1 out1 = default(T1);
            if (!ParseJObject(json, key1, out out1))
                success = false;
            T2 out2 = default(T2);
            if (!ParseJObject(json, key2, out out2))
                success = false;
            T3 out3 = default(T3);
            if (!ParseJObject(json, key3, out out3))
                success = false;
            T4 out4 = default(T4);
            if (!ParseJObject(json, key4, out out4))
                success = false;
            T5 out5 = default(T5);
            if (!ParseJObject(json, key5, out out5))
                success = false;
            T6 out6 = default(T6);
            if (!ParseJObject(json, key6, out out6))
                success = false;
            T7 out7 = default(T7);
            if (!ParseJObject(json, key7, out out7))
                success = false;
            T8 out8 = default(T8);
            if (!ParseJObject(json, key8, out out8))
                success = false;
            T9 out9 = default(T9);
            if (!ParseJObject(json, key9, out out9))
                success = false;
            T10 out10 = default(T10);
            if (!ParseJObject(json, key10, out out10))
                success = false;
            // The value for key10 is Item12, that is Rest.Item5.
            return (success, out0, out1, out2, out3, out4, out5, out6, out7, out8, out9, out10);
        }
        /// <summary>
        /// Twelve keys give thirteen elements. Each read adds one call and one slot, and the single
        /// flag gives no per-key detail however many keys there are.
        /// </summary>
        public static (bool, T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11) Unmake<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11>(this JObject json,
            string key0, string key1, string key2, string key3, string key4, string key5, string key6, string key7, string key8, string key9, string key10, string key11)
        {
            bool success = true;
            T0 out0 = default(T0);
            if (!ParseJObject(json, key0, out out0))
                success = false;
            T1 out1 = default(T1);
            if (!ParseJObject(json, key1, out out1))
                success = false;
            T2 out2 = default(T2);
            if (!ParseJObject(json, key2, out out2))
                success = false;
            T3 out3 = default(T3);
            if (!ParseJObject(json, key3, out out3))
                success = false;
            T4 out4 = default(T4);
            if (!ParseJObject(json, key4, out out4))
                success = false;
            T5 out5 = default(T5);
            if (!ParseJObject(json, key5, out out5))
                success = false;
            T6 out6 = default(T6);
            if (!ParseJObject(json, key6, out out6))
                success = false;
            T7 out7 = default(T7);
            if (!ParseJObject(json, key7, out out7))
                success = false;
            T8 out8 = default(T8);
            if (!ParseJObject(json, key8, out out8))
                success = false;
            T9 out9 = default(T9);
            if (!ParseJObject(json, key9, out out9))
                success = false;
            T10 out10 = default(T10);
            if (!ParseJObject(json, key10, out out10))
                success = false;
            T11 out11 = default(T11);
            if (!ParseJObject(json, key11, out out11))
                success = false;
            // The value for key11 is Item13, that is Rest.Item6.
            return (success, out0, out1, out2, out3, out4, out5, out6, out7, out8, out9, out10, out11);
        }
        /// <summary>
        /// Thirteen keys give fourteen elements, which fill both levels exactly:
        /// ValueTuple&lt;bool, T0, …, T5, ValueTuple&lt;T6, …, T12&gt;&gt; with Rest holding seven
        /// values and no further nesting.
        /// </summary>
        public static (bool, T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12) Unmake<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12>(this JObject json,
            string key0, string key1, string key2, string key3, string key4, string key5, string key6, string key7, string key8, string key9, string key10, string key11, string key12)
        {
            bool success = true;
            T0 out0 = default(T0);
            if (!ParseJObject(json, key0, out out0))
                success = false;
            T1 out1 = default(T1);
            if (!ParseJObject(json, key1, out out1))
                success = false;
            T2 out2 = default(T2);
            if (!ParseJObject(json, key2, out out2))
                success = false;
            T3 out3 = default(T3);
            if (!ParseJObject(json, key3, out out3))
                success = false;
            T4 out4 = default(T4);
            if (!ParseJObject(json, key4, out out4))
                success = false;
            T5 out5 = default(T5);
            if (!ParseJObject(json, key5, out out5))
                success = false;
            T6 out6 = default(T6);
            if (!ParseJObject(json, key6, out out6))
                success = false;
            T7 out7 = default(T7);
            if (!ParseJObject(json, key7, out out7))
                success = false;
            T8 out8 = default(T8);
            if (!ParseJObject(json, key8, out out8))
                success = false;
            T9 out9 = default(T9);
            if (!ParseJObject(json, key9, out out9))
                success = false;
            T10 out10 = default(T10);
            if (!ParseJObject(json, key10, out out10))
                success = false;
            T11 out11 = default(T11);
            if (!ParseJObject(json, key11, out out11))
                success = false;
            T12 out12 = default(T12);
            if (!ParseJObject(json, key12, out out12))
                success = false;
            // The value for key12 is Item14, the last element of the inner tuple, that is
            // Rest.Item7.
            return (success, out0, out1, out2, out3, out4, out5, out6, out7, out8, out9, out10, out11, out12);
        }
        /// <summary>
        /// Fourteen keys give fifteen elements, so the tuple gains a second level of nesting. The
        /// value for key13 is Item15, stored as Rest.Rest.Item1.
        /// </summary>
        public static (bool, T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13) Unmake<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13>(this JObject json,
            string key0, string key1, string key2, string key3, string key4, string key5, string key6, string key7, string key8, string key9, string key10, string key11, string key12, string key13)
        {
            bool success = true;
            T0 out0 = default(T0);
            if (!ParseJObject(json, key0, out out0))
                success = false;
            T1 out1 = default(T1);
            if (!ParseJObject(json, key1, out out1))
                success = false;
            T2 out2 = default(T2);
            if (!ParseJObject(json, key2, out out2))
                success = false;
            T3 out3 = default(T3);
            if (!ParseJObject(json, key3, out out3))
                success = false;
            T4 out4 = default(T4);
            if (!ParseJObject(json, key4, out out4))
                success = false;
            T5 out5 = default(T5);
            if (!ParseJObject(json, key5, out out5))
                success = false;
            T6 out6 = default(T6);
            if (!ParseJObject(json, key6, out out6))
                success = false;
            T7 out7 = default(T7);
            if (!ParseJObject(json, key7, out out7))
                success = false;
            T8 out8 = default(T8);
            if (!ParseJObject(json, key8, out out8))
                success = false;
            T9 out9 = default(T9);
            if (!ParseJObject(json, key9, out out9))
                success = false;
            T10 out10 = default(T10);
            if (!ParseJObject(json, key10, out out10))
                success = false;
            T11 out11 = default(T11);
            if (!ParseJObject(json, key11, out out11))
                success = false;
            T12 out12 = default(T12);
            if (!ParseJObject(json, key12, out out12))
                success = false;
            T13 out13 = default(T13);
            if (!ParseJObject(json, key13, out out13))
                success = false;
            // Deconstruction needs fifteen variables here, the flag followed by fourteen values,
            // in key order.
            return (success, out0, out1, out2, out3, out4, out5, out6, out7, out8, out9, out10, out11, out12, out13);
        }
        /// <summary>
        /// Fifteen keys give sixteen elements. The value for key14 is Item16, that is
        /// Rest.Rest.Item2. Every read still goes through its own out variable, in the order the
        /// keys are listed.
        /// </summary>
        public static (bool, T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14) Unmake<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14>(this JObject json,
            string key0, string key1, string key2, string key3, string key4, string key5, string key6, string key7, string key8, string key9, string key10, string key11, string key12, string key13, string key14)
        {
            bool success = true;
            T0 out0 = default(T0);
            if (!ParseJObject(json, key0, out out0))
                success = false;
            T1 out1 = default(T1);
            if (!ParseJObject(json, key1, out out1))
                success = false;
            T2 out2 = default(T2);
            if (!ParseJObject(json, key2, out out2))
                success = false;
            T3 out3 = default(T3);
            if (!ParseJObject(json, key3, out out3))
                success = false;
            T4 out4 = default(T4);
            if (!ParseJObject(json, key4, out out4))
                success = false;
            T5 out5 = default(T5);
            if (!ParseJObject(json, key5, out out5))
                success = false;
            T6 out6 = default(T6);
            if (!ParseJObject(json, key6, out out6))
                success = false;
            T7 out7 = default(T7);
            if (!ParseJObject(json, key7, out out7))
                success = false;
            T8 out8 = default(T8);
            if (!ParseJObject(json, key8, out out8))
                success = false;
            T9 out9 = default(T9);
            if (!ParseJObject(json, key9, out out9))
                success = false;
            T10 out10 = default(T10);
            if (!ParseJObject(json, key10, out out10))
                success = false;
            T11 out11 = default(T11);
            if (!ParseJObject(json, key11, out out11))
                success = false;
            T12 out12 = default(T12);
            if (!ParseJObject(json, key12, out out12))
                success = false;
            T13 out13 = default(T13);
            if (!ParseJObject(json, key13, out out13))
                success = false;
            T14 out14 = default(T14);
            if (!ParseJObject(json, key14, out out14))
                success = false;
            // The flag still reflects all fifteen reads; a single failure anywhere makes it false.
            return (success, out0, out1, out2, out3, out4, out5, out6, out7, out8, out9, out10, out11, out12, out13, out14);
        }
        /// <summary>
        /// Sixteen keys give seventeen elements. Two of the values, T13 and T14, sit in Rest.Rest
        /// before T15 is added there as Item17.
        /// </summary>
        public static (bool, T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14, T15) Unmake<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14, T15>(this JObject json,
            string key0, string key1, string key2, string key3, string key4, string key5, string key6, string key7, string key8, string key9, string key10, string key11, string key12, string key13, string key14, string key15)
        {
            bool success = true;
            T0 out0 = default(T0);
            if (!ParseJObject(json, key0, out out0))
                success = false;
            T1 out1 = default(T1);
            if (!ParseJObject(json, key1, out out1))
                success = false;
            T2 out2 = default(T2);
            if (!ParseJObject(json, key2, out out2))
                success = false;
            T3 out3 = default(T3);
            if (!ParseJObject(json, key3, out out3))
                success = false;
            T4 out4 = default(T4);
            if (!ParseJObject(json, key4, out out4))
                success = false;
            T5 out5 = default(T5);
            if (!ParseJObject(json, key5, out out5))
                success = false;
            T6 out6 = default(T6);
            if (!ParseJObject(json, key6, out out6))
                success = false;
            T7 out7 = default(T7);
            if (!ParseJObject(json, key7, out out7))
                success = false;
            T8 out8 = default(T8);
            if (!ParseJObject(json, key8, out out8))
                success = false;
            T9 out9 = default(T9);
            if (!ParseJObject(json, key9, out out9))
                success = false;
            T10 out10 = default(T10);
            if (!ParseJObject(json, key10, out out10))
                success = false;
            T11 out11 = default(T11);
            if (!ParseJObject(json, key11, out out11))
                success = false;
            T12 out12 = default(T12);
            if (!ParseJObject(json, key12, out out12))
                success = false;
            T13 out13 = default(T13);
            if (!ParseJObject(json, key13, out out13))
                success = false;
            T14 out14 = default(T14);
            if (!ParseJObject(json, key14, out out14))
                success = false;
            T15 out15 = default(T15);
            if (!ParseJObject(json, key15, out out15))
                success = false;
            // The value for key15 is Item17, that is Rest.Rest.Item3.
            return (success, out0, out1, out2, out3, out4, out5, out6, out7, out8, out9, out10, out11, out12, out13, out14, out15);
        }
        /// <summary>
        /// Seventeen keys give eighteen elements. The value for key16 is Item18, that is
        /// Rest.Rest.Item4.
        /// </summary>
        public static (bool, T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14, T15, T16) Unmake<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14, T15, T16>(this JObject json,
            string key0, string key1, string key2, string key3, string key4, string key5, string key6, string key7, string key8, string key9, string key10, string key11, string key12, string key13, string key14, string key15, string key16)
        {
            bool success = true;
            T0 out0 = default(T0);
            if (!ParseJObject(json, key0, out out0))
                success = false;
            T1 out1 = default(T1);
            if (!ParseJObject(json, key1, out out1))
                success = false;
            T2 out2 = default(T2);
            if (!ParseJObject(json, key2, out out2))
                success = false;
            T3 out3 = default(T3);
            if (!ParseJObject(json, key3, out out3))
                success = false;
            T4 out4 = default(T4);
            if (!ParseJObject(json, key4, out out4))
                success = false;
            T5 out5 = default(T5);
            if (!ParseJObject(json, key5, out out5))
                success = false;
            T6 out6 = default(T6);
            if (!ParseJObject(json, key6, out out6))
                success = false;
            T7 out7 = default(T7);
            if (!ParseJObject(json, key7, out out7))
                success = false;
            T8 out8 = default(T8);
            if (!ParseJObject(json, key8, out out8))
                success = false;
            T9 out9 = default(T9);
            if (!ParseJObject(json, key9, out out9))
                success = false;
            T10 out10 = default(T10);
            if (!ParseJObject(json, key10, out out10))
                success = false;
            T11 out11 = default(T11);
            if (!ParseJObject(json, key11, out out11))
                success = false;
            T12 out12 = default(T12);
            if (!ParseJObject(json, key12, out out12))
                success = false;
            T13 out13 = default(T13);
            if (!ParseJObject(json, key13, out out13))
                success = false;
            T14 out14 = default(T14);
            if (!ParseJObject(json, key14, out out14))
                success = false;
            T15 out15 = default(T15);
            if (!ParseJObject(json, key15, out out15))
                success = false;
            T16 out16 = default(T16);
            if (!ParseJObject(json, key16, out out16))
                success = false;
            // The returned struct now carries two nested tuples inside the outer one, and all
            // three are copied to the caller.
            return (success, out0, out1, out2, out3, out4, out5, out6, out7, out8, out9, out10, out11, out12, out13, out14, out15, out16);
        }
        /// <summary>
        /// Eighteen keys give nineteen elements. The value for key17 is Item19, that is
        /// Rest.Rest.Item5.
        /// </summary>
        public static (bool, T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14, T15, T16, T17) Unmake<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14, T15, T16, T17>(this JObject json,
            string key0, string key1, string key2, string key3, string key4, string key5, string key6, string key7, string key8, string key9, string key10, string key11, string key12, string key13, string key14, string key15, string key16, string key17)
        {
            bool success = true;
            T0 out0 = default(T0);
            if (!ParseJObject(json, key0, out out0))
                success = false;
            T1 out1 = default(T1);
            if (!ParseJObject(json, key1, out out1))
                success = false;
            T2 out2 = default(T2);
            if (!ParseJObject(json, key2, out out2))
                success = false;
            T3 out3 = default(T3);
            if (!ParseJObject(json, key3, out out3))
                success = false;
            T4 out4 = default(T4);
            if (!ParseJObject(json, key4, out out4))
                success = false;
            T5 out5 = default(T5);
            if (!ParseJObject(json, key5, out out5))
                success = false;
            T6 out6 = default(T6);
            if (!ParseJObject(json, key6, out out6))
                success = false;
            T7 out7 = default(T7);
            if (!ParseJObject(json, key7, out out7))
                success = false;
            T8 out8 = default(T8);
            if (!ParseJObject(json, key8, out out8))
                success = false;
            T9 out9 = default(T9);
            if (!ParseJObject(json, key9, out out9))
                success = false;
            T10 out10 = default(T10);
            if (!ParseJObject(json, key10, out out10))
                success = false;
            T11 out11 = default(T11);
            if (!ParseJObject(json, key11, out out11))
                success = false;
            T12 out12 = default(T12);
            if (!ParseJObject(json, key12, out out12))
                success = false;
            T13 out13 = default(T13);
            if (!ParseJObject(json, key13, out out13))
                success = false;
            T14 out14 = default(T14);
            if (!ParseJObject(json, key14, out out14))
                success = false;
            T15 out15 = default(T15);
            if (!ParseJObject(json, key15, out out15))
                success = false;
            T16 out16 = default(T16);
            if (!ParseJObject(json, key16, out out16))
                success = false;
            T17 out17 = default(T17);
            if (!ParseJObject(json, key17, out out17))
                success = false;
            // Keys are plain strings taken as given. An empty string is passed on to ParseJObject
            // like any other key.
            return (success, out0, out1, out2, out3, out4, out5, out6, out7, out8, out9, out10, out11, out12, out13, out14, out15, out16, out17);
        }
        /// <summary>
        /// Nineteen keys give twenty elements. The value for key18 is Item20, that is
        /// Rest.Rest.Item6.
        /// </summary>
        public static (bool, T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14, T15, T16, T17, T18) Unmake<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14, T15, T16, T17, T18>(this JObject json,
            string key0, string key1, string key2, string key3, string key4, string key5, string key6, string key7, string key8, string key9, string key10, string key11, string key12, string key13, string key14, string key15, string key16, string key17, string key18)
        {
            bool success = true;
            T0 out0 = default(T0);
            if (!ParseJObject(json, key0, out out0))
                success = false;
            T1 out1 = default(T1);
            if (!ParseJObject(json, key1, out out1))
                success = false;
            T2 out2 = default(T2);
            if (!ParseJObject(json, key2, out out2))
                success = false;
            T3 out3 = default(T3);
            if (!ParseJObject(json, key3, out out3))
                success = false;
            T4 out4 = default(T4);
            if (!ParseJObject(json, key4, out out4))
                success = false;
            T5 out5 = default(T5);
            if (!ParseJObject(json, key5, out out5))
                success = false;
            T6 out6 = default(T6);
            if (!ParseJObject(json, key6, out out6))
                success = false;
            T7 out7 = default(T7);
            if (!ParseJObject(json, key7, out out7))
                success = false;
            T8 out8 = default(T8);
            if (!ParseJObject(json, key8, out out8))
                success = false;
            T9 out9 = default(T9);
            if (!ParseJObject(json, key9, out out9))
                success = false;
            T10 out10 = default(T10);
            if (!ParseJObject(json, key10, out out10))
                success = false;
            T11 out11 = default(T11);
            if (!ParseJObject(json, key11, out out11))
                success = false;
            T12 out12 = default(T12);
            if (!ParseJObject(json, key12, out out12))
                success = false;
            T13 out13 = default(T13);
            if (!ParseJObject(json, key13, out out13))
                success = false;
            T14 out14 = default(T14);
            if (!ParseJObject(json, key14, out out14))
                success = false;
            T15 out15 = default(T15);
            if (!ParseJObject(json, key15, out out15))
                success = false;
            T16 out16 = default(T16);
            if (!ParseJObject(json, key16, out out16))
                success = false;
            T17 out17 = default(T17);
            if (!ParseJObject(json, key17, out out17))
                success = false;
            T18 out18 = default(T18);
            if (!ParseJObject(json, key18, out out18))
                success = false;
            // All nineteen values come back even when the flag is false, so partial data can still
            // be used once the caller knows which reads it trusts.
            return (success, out0, out1, out2, out3, out4, out5, out6, out7, out8, out9, out10, out11, out12, out13, out14, out15, out16, out17, out18);
        }
        /// <summary>
        /// Twenty keys give twenty-one elements, which fill the second nested level exactly. The
        /// value for key19 is Item21, that is Rest.Rest.Item7.
        /// </summary>
        public static (bool, T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14, T15, T16, T17, T18, T19) Unmake<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14, T15, T16, T17, T18, T19>(this JObject json,
            string key0, string key1, string key2, string key3, string key4, string key5, string key6, string key7, string key8, string key9, string key10, string key11, string key12, string key13, string key14, string key15, string key16, string key17, string key18, string key19)
        {
            bool success = true;
            T0 out0 = default(T0);
            if (!ParseJObject(json, key0, out out0))
                success = false;
            T1 out1 = default(T1);
            if (!ParseJObject(json, key1, out out1))
                success = false;
            T2 out2 = default(T2);
            if (!ParseJObject(json, key2, out out2))
                success = false;
            T3 out3 = default(T3);
            if (!ParseJObject(json, key3, out out3))
                success = false;
            T4 out4 = default(T4);
            if (!ParseJObject(json, key4, out out4))
                success = false;
            T5 out5 = default(T5);
            if (!ParseJObject(json, key5, out out5))
                success = false;
            T6 out6 = default(T6);
            if (!ParseJObject(json, key6, out out6))
                success = false;
            T7 out7 = default(T7);
            if (!ParseJObject(json, key7, out out7))
                success = false;
            T8 out8 = default(T8);
            if (!ParseJObject(json, key8, out out8))
                success = false;
            T9 out9 = default(T9);
            if (!ParseJObject(json, key9, out out9))
                success = false;
            T10 out10 = default(T10);
            if (!ParseJObject(json, key10, out out10))
                success = false;
            T11 out11 = default(T11);
            if (!ParseJObject(json, key11, out out11))
                success = false;
            T12 out12 = default(T12);
            if (!ParseJObject(json, key12, out out12))
                success = false;
            T13 out13 = default(T13);
            if (!ParseJObject(json, key13, out out13))
                success = false;
            T14 out14 = default(T14);
            if (!ParseJObject(json, key14, out out14))
                success = false;
            T15 out15 = default(T15);
            if (!ParseJObject(json, key15, out out15))
                success = false;
            T16 out16 = default(T16);
            if (!ParseJObject(json, key16, out out16))
                success = false;
            T17 out17 = default(T17);
            if (!ParseJObject(json, key17, out out17))
                success = false;
            T18 out18 = default(T18);
            if (!ParseJObject(json, key18, out out18))
                success = false;
            T19 out19 = default(T19);
            if (!ParseJObject(json, key19, out out19))
                success = false;
            // The value for key19 is the last element of Rest.Rest; one more key starts a third
            // level.
            return (success, out0, out1, out2, out3, out4, out5, out6, out7, out8, out9, out10, out11, out12, out13, out14, out15, out16, out17, out18, out19);
        }
        /// <summary>
        /// Twenty-one keys give twenty-two elements, so a third level of nesting appears. The value
        /// for key20 is Item22, stored as Rest.Rest.Rest.Item1.
        /// </summary>
        public static (bool, T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14, T15, T16, T17, T18, T19, T20) Unmake<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14, T15, T16, T17, T18, T19, T20>(this JObject json,
            string key0, string key1, string key2, string key3, string key4, string key5, string key6, string key7, string key8, string key9, string key10, string key11, string key12, string key13, string key14, string key15, string key16, string key17, string key18, string key19, string key20)
        {
            bool success = true;
            T0 out0 = default(T0);
            if (!ParseJObject(json, key0, out out0))
                success = false;
            T1 out1 = default(T1);
            if (!ParseJObject(json, key1, out out1))
                success = false;
            T2 out2 = default(T2);
            if (!ParseJObject(json, key2, out out2))
                success = false;
            T3 out3 = default(T3);
            if (!ParseJObject(json, key3, out out3))
                success = false;
            T4 out4 = default(T4);
            if (!ParseJObject(json, key4, out out4))
                success = false;
            T5 out5 = default(T5);
            if (!ParseJObject(json, key5, out out5))
                success = false;
            T6 out6 = default(T6);
            if (!ParseJObject(json, key6, out out6))
                success = false;
            T7 out7 = default(T7);
            if (!ParseJObject(json, key7, out out7))
                success = false;
            T8 out8 = default(T8);
            if (!ParseJObject(json, key8, out out8))
                success = false;
            T9 out9 = default(T9);
            if (!ParseJObject(json, key9, out out9))
                success = false;
            T10 out10 = default(T10);
            if (!ParseJObject(json, key10, out out10))
                success = false;
            T11 out11 = default(T11);
            if (!ParseJObject(json, key11, out out11))
                success = false;
            T12 out12 = default(T12);
            if (!ParseJObject(json, key12, out out12))
                success = false;
            T13 out13 = default(T13);
            if (!ParseJObject(json, key13, out out13))
                success = false;
            T14 out14 = default(T14);
            if (!ParseJObject(json, key14, out out14))
                success = false;
            T15 out15 = default(T15);
            if (!ParseJObject(json, key15, out out15))
                success = false;
            T16 out16 = default(T16);
            if (!ParseJObject(json, key16, out out16))
                success = false;
            T17 out17 = default(T17);
            if (!ParseJObject(json, key17, out out17))
                success = false;
            T18 out18 = default(T18);
            if (!ParseJObject(json, key18, out out18))
                success = false;
            T19 out19 = default(T19);
            if (!ParseJObject(json, key19, out out19))
                success = false;
            T20 out20 = default(T20);
            if (!ParseJObject(json, key20, out out20))
                success = false;
            // Deconstruction here lists twenty-two targets, and any of them may be a discard.
            return (success, out0, out1, out2, out3, out4, out5, out6, out7, out8, out9, out10, out11, out12, out13, out14, out15, out16, out17, out18, out19, out20);
        }
        /// <summary>
        /// Twenty-two keys give twenty-three elements. The value for key21 is Item23, that is
        /// Rest.Rest.Rest.Item2.
        /// </summary>
        public static (bool, T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14, T15, T16, T17, T18, T19, T20, T21) Unmake<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14, T15, T16, T17, T18, T19, T20, T21>(this JObject json,
            string key0, string key1, string key2, string key3, string key4, string key5, string key6, string key7, string key8, string key9, string key10, string key11, string key12, string key13, string key14, string key15, string key16, string key17, string key18, string key19, string key20, string key21)
        {
            bool success = true;
            T0 out0 = default(T0);
            if (!ParseJObject(json, key0, out out0))
                success = false;
            T1 out1 = default(T1);
            if (!ParseJObject(json, key1, out out1))
                success = false;
            T2 out2 = default(T2);
            if (!ParseJObject(json, key2, out out2))
                success = false;
            T3 out3 = default(T3);
            if (!ParseJObject(json, key3, out out3))
                success = false;
            T4 out4 = default(T4);
            if (!ParseJObject(json, key4, out out4))
                success = false;
            T5 out5 = default(T5);
            if (!ParseJObject(json, key5, out out5))
                success = false;
            T6 out6 = default(T6);
            if (!ParseJObject(json, key6, out out6))
                success = false;
            T7 out7 = default(T7);
            if (!ParseJObject(json, key7, out out7))
                success = false;
            T8 out8 = default(T8);
            if (!ParseJObject(json, key8, out out8))
                success = false;
            T9 out9 = default(T9);
            if (!ParseJObject(json, key9, out out9))
                success = false;
            T10 out10 = default(T10);
            if (!ParseJObject(json, key10, out out10))
                success = false;
            T11 out11 = default(T11);
            if (!ParseJObject(json, key11, out out11))
                success = false;
            T12 out12 = default(T12);
            if (!ParseJObject(json, key12, out out12))
                success = false;
            T13 out13 = default(T13);
            if (!ParseJObject(json, key13, out out13))
                success = false;
            T14 out14 = default(T14);
            if (!ParseJObject(json, key14, out out14))
                success = false;
            T15 out15 = default(T15);
            if (!ParseJObject(json, key15, out out15))
                success = false;
            T16 out16 = default(T16);
            if (!ParseJObject(json, key16, out out16))
                success = false;
            T17 out17 = default(T17);
            if (!ParseJObject(json, key17, out out17))
                success = false;
            T18 out18 = default(T18);
            if (!ParseJObject(json, key18, out out18))
                success = false;
            T19 out19 = default(T19);
            if (!ParseJObject(json, key19, out out19))
                success = false;
            T20 out20 = default(T20);
            if (!ParseJObject(json, key20, out out20))
                success = false;
            T21 out21 = default(T21);
            if (!ParseJObject(json, key21, out out21))
                success = false;
            // The flag and all twenty-two values are returned together in one struct, copied once
            // into the caller's variable.
            return (success, out0, out1, out2, out3, out4, out5, out6, out7, out8, out9, out10, out11, out12, out13, out14, out15, out16, out17, out18, out19, out20, out21);
        }
        /// <summary>
        /// Twenty-three keys give twenty-four elements. The value for key22 is Item24, that is
        /// Rest.Rest.Rest.Item3.
        /// </summary>
        public static (bool, T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14, T15, T16, T17, T18, T19, T20, T21, T22) Unmake<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14, T15, T16, T17, T18, T19, T20, T21, T22>(this JObject json,
            string key0, string key1, string key2, string key3, string key4, string key5, string key6, string key7, string key8, string key9, string key10, string key11, string key12, string key13, string key14, string key15, string key16, string key17, string key18, string key19, string key20, string key21, string key22)
        {
            bool success = true;
            T0 out0 = default(T0);
            if (!ParseJObject(json, key0, out out0))
                success = false;
            T1 out1 = default(T1);
            if (!ParseJObject(json, key1, out out1))
                success = false;
            T2 out2 = default(T2);
            if (!ParseJObject(json, key2, out out2))
                success = false;
            T3 out3 = default(T3);
            if (!ParseJObject(json, key3, out out3))
                success = false;
            T4 out4 = default(T4);
            if (!ParseJObject(json, key4, out out4))
                success = false;
            T5 out5 = default(T5);
            if (!ParseJObject(json, key5, out out5))
                success = false;
            T6 out6 = default(T6);
            if (!ParseJObject(json, key6, out out6))
                success = false;
            T7 out7 = default(T7);
            if (!ParseJObject(json, key7, out out7))
                success = false;
            T8 out8 = default(T8);
            if (!ParseJObject(json, key8, out out8))
                success = false;
            T9 out9 = default(T9);
            if (!ParseJObject(json, key9, out out9))
                success = false;
            T10 out10 = default(T10);
            if (!ParseJObject(json, key10, out out10))
                success = false;
            T11 out11 = default(T11);
            if (!ParseJObject(json, key11, out out11))
                success = false;
            T12 out12 = default(T12);
            if (!ParseJObject(json, key12, out out12))
                success = false;
            T13 out13 = default(T13);
            if (!ParseJObject(json, key13, out out13))
                success = false;
            T14 out14 = default(T14);
            if (!ParseJObject(json, key14, out out14))
                success = false;
            T15 out15 = default(T15);
            if (!ParseJObject(json, key15, out out15))
                success = false;
            T16 out16 = default(T16);
            if (!ParseJObject(json, key16, out out16))
                success = false;
            T17 out17 = default(T17);
            if (!ParseJObject(json, key17, out out17))
                success = false;
            T18 out18 = default(T18);
            if (!ParseJObject(json, key18, out out18))
                success = false;
            T19 out19 = default(T19);
            if (!ParseJObject(json, key19, out out19))
                success = false;
            T20 out20 = default(T20);
            if (!ParseJObject(json, key20, out out20))
                success = false;
            T21 out21 = default(T21);
            if (!ParseJObject(json, key21, out out21))
                success = false;
            T22 out22 = default(T22);
            if (!ParseJObject(json, key22, out out22))
                success = false;
            // As in every keyed overload, the values appear in the order of the keys passed in,
            // whatever order the properties have in the JSON.
            return (success, out0, out1, out2, out3, out4, out5, out6, out7, out8, out9, out10, out11, out12, out13, out14, out15, out16, out17, out18, out19, out20, out21, out22);
        }
        /// <summary>
        /// Twenty-four keys give twenty-five elements. The value for key23 is Item25, that is
        /// Rest.Rest.Rest.Item4.
        /// </summary>
        public static (bool, T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14, T15, T16, T17, T18, T19, T20, T21, T22, T23) Unmake<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14, T15, T16, T17, T18, T19, T20, T21, T22, T23>(this JObject json,
            string key0, string key1, string key2, string key3, string key4, string key5, string key6, string key7, string key8, string key9, string key10, string key11, string key12, string key13, string key14, string key15, string key16, string key17, string key18, string key19, string key20, string key21, string key22, string key23)
        {
            bool success = true;
            T0 out0 = default(T0);
            if (!ParseJObject(json, key0, out out0))
                success = false;
            T1 out1 = default(T1);
            if (!ParseJObject(json, key1, out out1))
                success = false;
            T2 out2 = default(T2);
            if (!ParseJObject(json, key2, out out2))
                success = false;
            T3 out3 = default(T3);
            if (!ParseJObject(json, key3, out out3))
                success = false;
            T4 out4 = default(T4);
            if (!ParseJObject(json, key4, out out4))
                success = false;
            T5 out5 = default(T5);
            if (!ParseJObject(json, key5, out out5))
                success = false;
            T6 out6 = default(T6);
            if (!ParseJObject(json, key6, out out6))
                success = false;
            T7 out7 = default(T7);
            if (!ParseJObject(json, key7, out out7))
                success = false;
            T8 out8 = default(T8);
            if (!ParseJObject(json, key8, out out8))
                success = false;
            T9 out9 = default(T9);
            if (!ParseJObject(json, key9, out out9))
                success = false;
            T10 out10 = default(T10);
            if (!ParseJObject(json, key10, out out10))
                success = false;
            T11 out11 = default(T11);
            if (!ParseJObject(json, key11, out out11))
                success = false;
            T12 out12 = default(T12);
            if (!ParseJObject(json, key12, out out12))
                success = false;
            T13 out13 = default(T13);
            if (!ParseJObject(json, key13, out out13))
                success = false;
            T14 out14 = default(T14);
            if (!ParseJObject(json, key14, out out14))
                success = false;
            T15 out15 = default(T15);
            if (!ParseJObject(json, key15, out out15))
                success = false;
            T16 out16 = default(T16);
            if (!ParseJObject(json, key16, out out16))
                success = false;
            T17 out17 = default(T17);
            if (!ParseJObject(json, key17, out out17))
                success = false;
            T18 out18 = default(T18);
            if (!ParseJObject(json, key18, out out18))
                success = false;
            T19 out19 = default(T19);
            if (!ParseJObject(json, key19, out out19))
                success = false;
            T20 out20 = default(T20);
            if (!ParseJObject(json, key20, out out20))
                success = false;
            T21 out21 = default(T21);
            if (!ParseJObject(json, key21, out out21))
                success = false;
            T22 out22 = default(T22);
            if (!ParseJObject(json, key22, out out22))
                success = false;
            T23 out23 = default(T23);
            if (!ParseJObject(json, key23, out out23))
                success = false;
            // Twenty-four reads ran in order, and the flag is false if any of them returned false.
            return (success, out0, out1, out2, out3, out4, out5, out6, out7, out8, out9, out10, out11, out12, out13, out14, out15, out16, out17, out18, out19, out20, out21, out22, out23);
        }
        /// <summary>
        /// Twenty-five keys give twenty-six elements. The value for key24 is Item26, that is
        /// Rest.Rest.Rest.Item5.
        /// </summary>
        public static (bool, T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14, T15, T16, T17, T18, T19, T20, T21, T22, T23, T24) Unmake<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14, T15, T16, T17, T18, T19, T20, T21, T22, T23, T24>(this JObject json,
            string key0, string key1, string key2, string key3, string key4, string key5, string key6, string key7, string key8, string key9, string key10, string key11, string key12, string key13, string key14, string key15, string key16, string key17, string key18, string key19, string key20, string key21, string key22, string key23, string key24)
        {
            bool success = true;
            T0 out0 = default(T0);
            if (!ParseJObject(json, key0, out out0))
                success = false;
            T1 out1 = default(T1);
            if (!ParseJObject(json, key1, out out1))
                success = false;
            T2 out2 = default(T2);
            if (!ParseJObject(json, key2, out out2))
                success = false;
            T3 out3 = default(T3);
            if (!ParseJObject(json, key3, out out3))
                success = false;
            T4 out4 = default(T4);
            if (!ParseJObject(json, key4, out out4))
                success = false;
            T5 out5 = default(T5);
            if (!ParseJObject(json, key5, out out5))
                success = false;
            T6 out6 = default(T6);
            if (!ParseJObject(json, key6, out out6))
                success = false;
            T7 out7 = default(T7);
            if (!ParseJObject(json, key7, out out7))
                success = false;
            T8 out8 = default(T8);
            if (!ParseJObject(json, key8, out out8))
                success = false;
            T9 out9 = default(T9);
            if (!ParseJObject(json, key9, out out9))
                success = false;
            T10 out10 = default(T10);
            if (!ParseJObject(json, key10, out out10))
                success = false;
            T11 out11 = default(T11);
            if (!ParseJObject(json, key11, out out11))
                success = false;
            T12 out12 = default(T12);
            if (!ParseJObject(json, key12, out out12))
                success = false;
            T13 out13 = default(T13);
            if (!ParseJObject(json, key13, out out13))
                success = false;
            T14 out14 = default(T14);
            if (!ParseJObject(json, key14, out out14))
                success = false;
            T15 out15 = default(T15);
            if (!ParseJObject(json, key15, out out15))
                success = false;
            T16 out16 = default(T16);
            if (!ParseJObject(json, key16, out out16))
                success = false;
            T17 out17 = default(T17);
            if (!ParseJObject(json, key17, out out17))
                success = false;
            T18 out18 = default(T18);
            if (!ParseJObject(json, key18, out out18))
                success = false;
            T19 out19 = default(T19);
            if (!ParseJObject(json, key19, out out19))
                success = false;
            T20 out20 = default(T20);
            if (!ParseJObject(json, key20, out out20))
                success = false;
            T21 out21 = default(T21);
            if (!ParseJObject(json, key21, out out21))
                success = false;
            T22 out22 = default(T22);
            if (!ParseJObject(json, key22, out out22))
                success = false;
            T23 out23 = default(T23);
            if (!ParseJObject(json, key23, out out23))
                success = false;
            T24 out24 = default(T24);
            if (!ParseJObject(json, key24, out out24))
                success = false;
            // Each ParseJObject call got the same json and one key, so no read depends on the
            // result of another.
            return (success, out0, out1, out2, out3, out4, out5, out6, out7, out8, out9, out10, out11, out12, out13, out14, out15, out16, out17, out18, out19, out20, out21, out22, out23, out24);
        }
        /// <summary>
        /// Twenty-six keys give twenty-seven elements. The value for key25 is Item27, that is
        /// Rest.Rest.Rest.Item6.
        /// </summary>
        public static (bool, T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14, T15, T16, T17, T18, T19, T20, T21, T22, T23, T24, T25) Unmake<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14, T15, T16, T17, T18, T19, T20, T21, T22, T23, T24, T25>(this JObject json,
            string key0, string key1, string key2, string key3, string key4, string key5, string key6, string key7, string key8, string key9, string key10, string key11, string key12, string key13, string key14, string key15, string key16, string key17, string key18, string key19, string key20, string key21, string key22, string key23, string key24, string key25)
        {
            bool success = true;
            T0 out0 = default(T0);
            if (!ParseJObject(json, key0, out out0))
                success = false;
            T1 out1 = default(T1);
            if (!ParseJObject(json, key1, out out1))
                success = false;
            T2 out2 = default(T2);
            if (!ParseJObject(json, key2, out out2))
                success = false;
            T3 out3 = default(T3);
            if (!ParseJObject(json, key3, out out3))
                success = false;
            T4 out4 = default(T4);
            if (!ParseJObject(json, key4, out out4))
                success = false;
            T5 out5 = default(T5);
            if (!ParseJObject(json, key5, out out5))
                success = false;
            T6 out6 = default(T6);
            if (!ParseJObject(json, key6, out out6))
                success = false;
            T7 out7 = default(T7);
            if (!ParseJObject(json, key7, out out7))
                success = false;
            T8 out8 = default(T8);
            if (!ParseJObject(json, key8, out out8))
                success = false;
            T9 out9 = default(T9);
            if (!ParseJObject(json, key9, out out9))
                success = false;
            T10 out10 = default(T10);
            if (!ParseJObject(json, key10, out out10))
                success = false;
            T11 out11 = default(T11);
            if (!ParseJObject(json, key11, out out11))
                success = false;
            T12 out12 = default(T12);
            if (!ParseJObject(json, key12, out out12))
                success = false;
            T13 out13 = default(T13);
            if (!ParseJObject(json, key13, out out13))
                success = false;
            T14 out14 = default(T14);
            if (!ParseJObject(json, key14, out out14))
                success = false;
            T15 out15 = default(T15);
            if (!ParseJObject(json, key15, out out15))
                success = false;
            T16 out16 = default(T16);
            if (!ParseJObject(json, key16, out out16))
                success = false;
            T17 out17 = default(T17);
            if (!ParseJObject(json, key17, out out17))
                success = false;
            T18 out18 = default(T18);
            if (!ParseJObject(json, key18, out out18))
                success = false;
            T19 out19 = default(T19);
            if (!ParseJObject(json, key19, out out19))
                success = false;
            T20 out20 = default(T20);
            if (!ParseJObject(json, key20, out out20))
                success = false;
            T21 out21 = default(T21);
            if (!ParseJObject(json, key21, out out21))
                success = false;
            T22 out22 = default(T22);
            if (!ParseJObject(json, key22, out out22))
                success = false;
            T23 out23 = default(T23);
            if (!ParseJObject(json, key23, out out23))
                success = false;
            T24 out24 = default(T24);
            if (!ParseJObject(json, key24, out out24))
                success = false;
            T25 out25 = default(T25);
            if (!ParseJObject(json, key25, out out25))
                success = false;
            // Twenty-six values follow the flag, in key order.
            return (success, out0, out1, out2, out3, out4, out5, out6, out7, out8, out9, out10, out11, out12, out13, out14, out15, out16, out17, out18, out19, out20, out21, out22, out23, out24, out25);
        }
        /// <summary>
        /// Twenty-seven keys give twenty-eight elements, which fill the third nested level exactly.
        /// The value for key26 is Item28, that is Rest.Rest.Rest.Item7.
        /// </summary>
        public static (bool, T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14, T15, T16, T17, T18, T19, T20, T21, T22, T23, T24, T25, T26) Unmake<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14, T15, T16, T17, T18, T19, T20, T21, T22, T23, T24, T25, T26>(this JObject json,
            string key0, string key1, string key2, string key3, string key4, string key5, string key6, string key7, string key8, string key9, string key10, string key11, string key12, string key13, string key14, string key15, string key16, string key17, string key18, string key19, string key20, string key21, string key22, string key23, string key24, string key25, string key26)
        {
            bool success = true;
            T0 out0 = default(T0);
            if (!ParseJObject(json, key0, out out0))
                success = false;
            T1 out1 = default(T1);
            if (!ParseJObject(json, key1, out out1))
                success = false;
            T2 out2 = default(T2);
            if (!ParseJObject(json, key2, out out2))
                success = false;
            T3 out3 = default(T3);
            if (!ParseJObject(json, key3, out out3))
                success = false;
            T4 out4 = default(T4);
            if (!ParseJObject(json, key4, out out4))
                success = false;
            T5 out5 = default(T5);
            if (!ParseJObject(json, key5, out out5))
                success = false;
            T6 out6 = default(T6);
            if (!ParseJObject(json, key6, out out6))
                success = false;
            T7 out7 = default(T7);
            if (!ParseJObject(json, key7, out out7))
                success = false;
            T8 out8 = default(T8);
            if (!ParseJObject(json, key8, out out8))
                success = false;
            T9 out9 = default(T9);
            if (!ParseJObject(json, key9, out out9))
                success = false;
            T10 out10 = default(T10);
            if (!ParseJObject(json, key10, out out10))
                success = false;
            T11 out11 = default(T11);
            if (!ParseJObject(json, key11, out out11))
                success = false;
            T12 out12 = default(T12);
            if (!ParseJObject(json, key12, out out12))
                success = false;
            T13 out13 = default(T13);
            if (!ParseJObject(json, key13, out out13))
                success = false;
            T14 out14 = default(T14);
            if (!ParseJObject(json, key14, out out14))
                success = false;
            T15 out15 = default(T15);
            if (!ParseJObject(json, key15, out out15))
                success = false;
            T16 out16 = default(T16);
            if (!ParseJObject(json, key16, out out16))
                success = false;
            T17 out17 = default(T17);
            if (!ParseJObject(json, key17, out out17))
                success = false;
            T18 out18 = default(T18);
            if (!ParseJObject(json, key18, out out18))
                success = false;
            T19 out19 = default(T19);
            if (!ParseJObject(json, key19, out out19))
                success = false;
            T20 out20 = default(T20);
            if (!ParseJObject(json, key20, out out20))
                success = false;
            T21 out21 = default(T21);
            if (!ParseJObject(json, key21, out out21))
                success = false;
            T22 out22 = default(T22);
            if (!ParseJObject(json, key22, out out22))
                success = false;
            T23 out23 = default(T23);
            if (!ParseJObject(json, key23, out out23))
                success = false;
            T24 out24 = default(T24);
            if (!ParseJObject(json, key24, out out24))
                success = false;
            T25 out25 = default(T25);
            if (!ParseJObject(json, key25, out out25))
                success = false;
            T26 out26 = default(T26);
            if (!ParseJObject(json, key26, out out26))
                success = false;
            // One more key beyond this overload starts a fourth level of nesting.
            return (success, out0, out1, out2, out3, out4, out5, out6, out7, out8, out9, out10, out11, out12, out13, out14, out15, out16, out17, out18, out19, out20, out21, out22, out23, out24, out25, out26);
        }
        /// <summary>
        /// Twenty-eight keys give twenty-nine elements, so a fourth level of nesting appears. The
        /// value for key27 is Item29, stored as Rest.Rest.Rest.Rest.Item1.
        /// </summary>
        public static (bool, T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14, T15, T16, T17, T18, T19, T20, T21, T22, T23, T24, T25, T26, T27) Unmake<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14, T15, T16, T17, T18, T19, T20, T21, T22, T23, T24, T25, T26, T27>(this JObject json,
            string key0, string key1, string key2, string key3, string key4, string key5, string key6, string key7, string key8, string key9, string key10, string key11, string key12, string key13, string key14, string key15, string key16, string key17, string key18, string key19, string key20, string key21, string key22, string key23, string key24, string key25, string key26, string key27)
        {
            bool success = true;
            T0 out0 = default(T0);
            if (!ParseJObject(json, key0, out out0))
                success = false;
            T1 out1 = default(T1);
            if (!ParseJObject(json, key1, out out1))
                success = false;
            T2 out2 = default(T2);
            if (!ParseJObject(json, key2, out out2))
                success = false;
            T3 out3 = default(T3);
            if (!ParseJObject(json, key3, out out3))
                success = false;
            T4 out4 = default(T4);
            if (!ParseJObject(json, key4, out out4))
                success = false;
            T5 out5 = default(T5);
            if (!ParseJObject(json, key5, out out5))
                success = false;
            T6 out6 = default(T6);
            if (!ParseJObject(json, key6, out out6))
                success = false;
            T7 out7 = default(T7);
            if (!ParseJObject(json, key7, out out7))
                success = false;
            T8 out8 = default(T8);
            if (!ParseJObject(json, key8, out out8))
                success = false;
            T9 out9 = default(T9);
            if (!ParseJObject(json, key9, out out9))
                success = false;
            T10 out10 = default(T10);
            if (!ParseJObject(json, key10, out out10))
                success = false;
            T11 out11 = default(T11);
            if (!ParseJObject(json, key11, out out11))
                success = false;
            T12 out12 = default(T12);
            if (!ParseJObject(json, key12, out out12))
                success = false;
            T13 out13 = default(T13);
            if (!ParseJObject(json, key13, out out13))
                success = false;
            T14 out14 = default(T14);
            if (!ParseJObject(json, key14, out out14))
                success = false;
            T15 out15 = default(T15);
            if (!ParseJObject(json, key15, out out15))
                success = false;
            T16 out16 = default(T16);
            if (!ParseJObject(json, key16, out out16))
                success = false;
            T17 out17 = default(T17);
            if (!ParseJObject(json, key17, out out17))
                success = false;
            T18 out18 = default(T18);
            if (!ParseJObject(json, key18, out out18))
                success = false;
            T19 out19 = default(T19);
            if (!ParseJObject(json, key19, out out19))
                success = false;
            T20 out20 = default(T20);
            if (!ParseJObject(json, key20, out out20))
                success = false;
            T21 out21 = default(T21);
            if (!ParseJObject(json, key21, out out21))
                success = false;
            T22 out22 = default(T22);
            if (!ParseJObject(json, key22, out out22))
                success = false;
            T23 out23 = default(T23);
            if (!ParseJObject(json, key23, out out23))
                success = false;
            T24 out24 = default(T24);
            if (!ParseJObject(json, key24, out out24))
                success = false;
            T25 out25 = default(T25);
            if (!ParseJObject(json, key25, out out25))
                success = false;
            T26 out26 = default(T26);
            if (!ParseJObject(json, key26, out out26))
                success = false;
            T27 out27 = default(T27);
            if (!ParseJObject(json, key27, out out27))
                success = false;
            // The outer tuple and its four nested levels are all copied to the caller on return.
            return (success, out0, out1, out2, out3, out4, out5, out6, out7, out8, out9, out10, out11, out12, out13, out14, out15, out16, out17, out18, out19, out20, out21, out22, out23, out24, out25, out26, out27);
        }
        /// <summary>
        /// Twenty-nine keys give thirty elements. The value for key28 is Item30, that is
        /// Rest.Rest.Rest.Rest.Item2.
        /// </summary>
        public static (bool, T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14, T15, T16, T17, T18, T19, T20, T21, T22, T23, T24, T25, T26, T27, T28) Unmake<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14, T15, T16, T17, T18, T19, T20, T21, T22, T23, T24, T25, T26, T27, T28>(this JObject json,
            string key0, string key1, string key2, string key3, string key4, string key5, string key6, string key7, string key8, string key9, string key10, string key11, string key12, string key13, string key14, string key15, string key16, string key17, string key18, string key19, string key20, string key21, string key22, string key23, string key24, string key25, string key26, string key27, string key28)
        {
            bool success = true;
            T0 out0 = default(T0);
            if (!ParseJObject(json, key0, out out0))
                success = false;
            T1 out1 = default(T1);
            if (!ParseJObject(json, key1, out out1))
                success = false;
            T2 out2 = default(T2);
            if (!ParseJObject(json, key2, out out2))
                success = false;
            T3 out3 = default(T3);
            if (!ParseJObject(json, key3, out out3))
                success = false;
            T4 out4 = default(T4);
            if (!ParseJObject(json, key4, out out4))
                success = false;
            T5 out5 = default(T5);
            if (!ParseJObject(json, key5, out out5))
                success = false;
            T6 out6 = default(T6);
            if (!ParseJObject(json, key6, out out6))
                success = false;
            T7 out7 = default(T7);
            if (!ParseJObject(json, key7, out out7))
                success = false;
            T8 out8 = default(T8);
            if (!ParseJObject(json, key8, out out8))
                success = false;
            T9 out9 = default(T9);
            if (!ParseJObject(json, key9, out out9))
                success = false;
            T10 out10 = default(T10);
            if (!ParseJObject(json, key10, out out10))
                success = false;
            T11 out11 = default(T11);
            if (!ParseJObject(json, key11, out out11))
                success = false;
            T12 out12 = default(T12);
            if (!ParseJObject(json, key12, out out12))
                success = false;
            T13 out13 = default(T13);
            if (!ParseJObject(json, key13, out out13))
                success = false;
            T14 out14 = default(T14);
            if (!ParseJObject(json, key14, out out14))
                success = false;
            T15 out15 = default(T15);
            if (!ParseJObject(json, key15, out out15))
                success = false;
            T16 out16 = default(T16);
            if (!ParseJObject(json, key16, out out16))
                success = false;
            T17 out17 = default(T17);
            if (!ParseJObject(json, key17, out out17))
                success = false;
            T18 out18 = default(T18);
            if (!ParseJObject(json, key18, out out18))
                success = false;
            T19 out19 = default(T19);
            if (!ParseJObject(json, key19, out out19))
                success = false;
            T20 out20 = default(T20);
            if (!ParseJObject(json, key20, out out20))
                success = false;
            T21 out21 = default(T21);
            if (!ParseJObject(json, key21, out out21))
                success = false;
            T22 out22 = default(T22);
            if (!ParseJObject(json, key22, out out22))
                success = false;
            T23 out23 = default(T23);
            if (!ParseJObject(json, key23, out out23))
                success = false;
            T24 out24 = default(T24);
            if (!ParseJObject(json, key24, out out24))
                success = false;
            T25 out25 = default(T25);
            if (!ParseJObject(json, key25, out out25))
                success = false;
            T26 out26 = default(T26);
            if (!ParseJObject(json, key26, out out26))
                success = false;
            T27 out27 = default(T27);
            if (!ParseJObject(json, key27, out out27))
                success = false;
            T28 out28 = default(T28);
            if (!ParseJObject(json, key28, out out28))
                success = false;
            // Twenty-nine reads feed one flag; as in all overloads, a false never turns back to
            // true.
            return (success, out0, out1, out2, out3, out4, out5, out6, out7, out8, out9, out10, out11, out12, out13, out14, out15, out16, out17, out18, out19, out20, out21, out22, out23, out24, out25, out26, out27, out28);
        }
        /// <summary>
        /// The largest keyed reader: thirty keys give thirty-one elements, split 7, 7, 7, 7 and 3
        /// across the levels. The value for key29 is Item31, that is Rest.Rest.Rest.Rest.Item3.
        /// Reading more than thirty keys takes several calls on the same json, each with its own
        /// flag.
        /// </summary>
        public static (bool, T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14, T15, T16, T17, T18, T19, T20, T21, T22, T23, T24, T25, T26, T27, T28, T29) Unmake<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14, T15, T16, T17, T18, T19, T20, T21, T22, T23, T24, T25, T26, T27, T28, T29>(this JObject json,
            string key0, string key1, string key2, string key3, string key4, string key5, string key6, string key7, string key8, string key9, string key10, string key11, string key12, string key13, string key14, string key15, string key16, string key17, string key18, string key19, string key20, string key21, string key22, string key23, string key24, string key25, string key26, string key27, string key28, string key29)
        {
            bool success = true;
            T0 out0 = default(T0);
            if (!ParseJObject(json, key0, out out0))
                success = false;
            T1 out1 = default(T1);
            if (!ParseJObject(json, key1, out out1))
                success = false;
            T2 out2 = default(T2);
            if (!ParseJObject(json, key2, out out2))
                success = false;
            T3 out3 = default(T3);
            if (!ParseJObject(json, key3, out out3))
                success = false;
            T4 out4 = default(T4);
            if (!ParseJObject(json, key4, out out4))
                success = false;
            T5 out5 = default(T5);
            if (!ParseJObject(json, key5, out out5))
                success = false;
            T6 out6 = default(T6);
            if (!ParseJObject(json, key6, out out6))
                success = false;
            T7 out7 = default(T7);
            if (!ParseJObject(json, key7, out out7))
                success = false;
            T8 out8 = default(T8);
            if (!ParseJObject(json, key8, out out8))
                success = false;
            T9 out9 = default(T9);
            if (!ParseJObject(json, key9, out out9))
                success = false;
            T10 out10 = default(T10);
            if (!ParseJObject(json, key10, out out10))
                success = false;
            T11 out11 = default(T11);
            if (!ParseJObject(json, key11, out out11))
                success = false;
            T12 out12 = default(T12);
            if (!ParseJObject(json, key12, out out12))
                success = false;
            T13 out13 = default(T13);
            if (!ParseJObject(json, key13, out out13))
                success = false;
            T14 out14 = default(T14);
            if (!ParseJObject(json, key14, out out14))
                success = false;
            T15 out15 = default(T15);
            if (!ParseJObject(json, key15, out out15))
                success = false;
            T16 out16 = default(T16);
            if (!ParseJObject(json, key16, out out16))
                success = false;
            T17 out17 = default(T17);
            if (!ParseJObject(json, key17, out out17))
                success = false;
            T18 out18 = default(T18);
            if (!ParseJObject(json, key18, out out18))
                success = false;
            T19 out19 = default(T19);
            if (!ParseJObject(json, key19, out out19))
                success = false;
            T20 out20 = default(T20);
            if (!ParseJObject(json, key20, out out20))
                success = false;
            T21 out21 = default(T21);
            if (!ParseJObject(json, key21, out out21))
                success = false;
            T22 out22 = default(T22);
            if (!ParseJObject(json, key22, out out22))
                success = false;
            T23 out23 = default(T23);
            if (!ParseJObject(json, key23, out out23))
                success = false;
            T24 out24 = default(T24);
            if (!ParseJObject(json, key24, out out24))
                success = false;
            T25 out25 = default(T25);
            if (!ParseJObject(json, key25, out out25))
                success = false;
            T26 out26 = default(T26);
            if (!ParseJObject(json, key26, out out26))
                success = false;
            T27 out27 = default(T27);
            if (!ParseJObject(json, key27, out out27))
                success = false;
            T28 out28 = default(T28);
            if (!ParseJObject(json, key28, out out28))
                success = false;
            T29 out29 = default(T29);
            if (!ParseJObject(json, key29, out out29))
                success = false;
            // The flag is the first of thirty-one elements and summarizes all thirty reads.
            return (success, out0, out1, out2, out3, out4, out5, out6, out7, out8, out9, out10, out11, out12, out13, out14, out15, out16, out17, out18, out19, out20, out21, out22, out23, out24, out25, out26, out27, out28, out29);
        }



        /// <summary>
        /// Returns a new empty JObject on every call, never a shared instance, so callers can add
        /// to it freely. Written out as text it is {}. Starting from it and calling Add is how an
        /// object with more than thirty properties can be built.
        /// </summary>
        public static JObject Make()
        {
            JObject obj = new JObject();
            return obj;
        }
        /// <summary>
        /// Builds a one-property object. JToken.FromObject turns val0 into a token: numbers and
        /// strings become plain values, collections become arrays, and other objects become nested
        /// objects. Add then attaches that token under key0. The type argument is inferred from the
        /// value, so Json.Make("hp", 5) needs none, unlike the keyed Unmake; written compactly it
        /// gives {"hp":5}.
        /// </summary>
        public static JObject Make<T0>(string key0, T0 val0)
        {
            JObject obj = new JObject();
            // A Guid is stored here as a Guid-typed value token. It only turns into a plain JSON
            // string once the object is written out as text and parsed again, for example through
            // Make(this string).
            obj.Add(key0, JToken.FromObject(val0));
            // The token holds serialized data, not a reference to val0. Changing the original
            // object after this call does not change the JObject.
            return obj;
        }
        /// <summary>
        /// Pairs are added in argument order, which is also the order ToString writes them:
        /// Json.Make("name", "axe", "hp", 5) writes {"name":"axe","hp":5}. Passing the same key
        /// twice makes the second Add throw ArgumentException, because JObject rejects a property
        /// name it already holds. Names are compared case-sensitively, so "hp" and "HP" are
        /// different keys.
        /// </summary>
        public static JObject Make<T0, T1>(string key0, T0 val0, string key1, T1 val1)
        {
            JObject obj = new JObject();
            obj.Add(key0, JToken.FromObject(val0));
            obj.Add(key1, JToken.FromObject(val1));
            return obj;
        }
        /// <summary>
        /// Values can be whole objects. Json.Make("pos", new { x = 1, y = 2 }, …) stores
        /// {"x":1,"y":2} under "pos". If any FromObject or Add throws partway through, the
        /// half-built obj is dropped along with the exception, since it is only a local until the
        /// return.
        /// </summary>
        public static JObject Make<T0, T1, T2>(string key0, T0 val0, string key1, T1 val1, string key2, T2 val2)
        {
            JObject obj = new JObject();
            obj.Add(key0, JToken.FromObject(val0));
            obj.Add(key1, JToken.FromObject(val1));
            obj.Add(key2, JToken.FromObject(val2));
            return obj;
        }
        /// <summary>
        /// Arguments alternate key then value. Because the values here can be strings too, shifting
        /// a pair by one position can still compile, so the order of arguments at a call site is
        /// all that pairs each name with its value.
        /// </summary>
        public static JObject Make<T0, T1, T2, T3>(string key0, T0 val0, string key1, T1 val1, string key2, T2 val2, string key3, T3 val3)
        {
            JObject obj = new JObject();
            obj.Add(key0, JToken.FromObject(val0));
            obj.Add(key1, JToken.FromObject(val1));
            obj.Add(key2, JToken.FromObject(val2));
            obj.Add(key3, JToken.FromObject(val3));
            return obj;
        }
        /// <summary>
        /// Five pairs give five properties. The keyed Unmake with five type arguments reads keys in
        /// the same positional style, so a writer and a reader of one shape list the same keys in
        /// the same order.
        /// </summary>
        public static JObject Make<T0, T1, T2, T3, T4>(string key0, T0 val0, string key1, T1 val1, string key2, T2 val2, string key3, T3 val3, string key4, T4 val4)
        {
            JObject obj = new JObject();
            obj.Add(key0, JToken.FromObject(val0));
            obj.Add(key1, JToken.FromObject(val1));
            obj.Add(key2, JToken.FromObject(val2));
            obj.Add(key3, JToken.FromObject(val3));
            obj.Add(key4, JToken.FromObject(val4));
            return obj;
        }
        /// <summary>
        /// Keys can be any string, including ones that are not valid C# identifiers such as
        /// "max-hp". An anonymous object passed to Make(this object) cannot have such names.
        /// </summary>
        public static JObject Make<T0, T1, T2, T3, T4, T5>(string key0, T0 val0, string key1, T1 val1, string key2, T2 val2, string key3, T3 val3, string key4, T4 val4, string key5, T5 val5)
        {
            JObject obj = new JObject();
            obj.Add(key0, JToken.FromObject(val0));
            obj.Add(key1, JToken.FromObject(val1));
            obj.Add(key2, JToken.FromObject(val2));
            obj.Add(key3, JToken.FromObject(val3));
            obj.Add(key4, JToken.FromObject(val4));
            obj.Add(key5, JToken.FromObject(val5));
            return obj;
        }
        /// <summary>
        /// An enum value is written by the default serializer as its underlying number, so a member
        /// whose value is 2 is stored as 2 and not as its name.
        /// </summary>
        public static JObject Make<T0, T1, T2, T3, T4, T5, T6>(string key0, T0 val0, string key1, T1 val1, string key2, T2 val2, string key3, T3 val3, string key4, T4 val4, string key5, T5 val5, string key6, T6 val6)
        {
            JObject obj = new JObject();
            obj.Add(key0, JToken.FromObject(val0));
            obj.Add(key1, JToken.FromObject(val1));
            obj.Add(key2, JToken.FromObject(val2));
            obj.Add(key3, JToken.FromObject(val3));
            obj.Add(key4, JToken.FromObject(val4));
            obj.Add(key5, JToken.FromObject(val5));
            obj.Add(key6, JToken.FromObject(val6));
            return obj;
        }
        /// <summary>
        /// A DateTime value becomes a date token and is written as ISO-8601 text when the object is
        /// turned into a string.
        /// </summary>
        public static JObject Make<T0, T1, T2, T3, T4, T5, T6, T7>(string key0, T0 val0, string key1, T1 val1, string key2, T2 val2, string key3, T3 val3, string key4, T4 val4, string key5, T5 val5, string key6, T6 val6, string key7, T7 val7)
        {
            JObject obj = new JObject();
            obj.Add(key0, JToken.FromObject(val0));
            obj.Add(key1, JToken.FromObject(val1));
            obj.Add(key2, JToken.FromObject(val2));
            obj.Add(key3, JToken.FromObject(val3));
            obj.Add(key4, JToken.FromObject(val4));
            obj.Add(key5, JToken.FromObject(val5));
            obj.Add(key6, JToken.FromObject(val6));
            obj.Add(key7, JToken.FromObject(val7));
            return obj;
        }
        /// <summary>
        /// A byte array becomes a bytes token and is written as a base64 string in JSON text.
        /// </summary>
        public static JObject Make<T0, T1, T2, T3, T4, T5, T6, T7, T8>(string key0, T0 val0, string key1, T1 val1, string key2, T2 val2, string key3, T3 val3, string key4, T4 val4, string key5, T5 val5, string key6, T6 val6, string key7, T7 val7, string key8, T8 val8)
        {
            JObject obj = new JObject();
            obj.Add(key0, JToken.FromObject(val0));
            obj.Add(key1, JToken.FromObject(val1));
            obj.Add(key2, JToken.FromObject(val2));
            obj.Add(key3, JToken.FromObject(val3));
            obj.Add(key4, JToken.FromObject(val4));
            obj.Add(key5, JToken.FromObject(val5));
            obj.Add(key6, JToken.FromObject(val6));
            obj.Add(key7, JToken.FromObject(val7));
            obj.Add(key8, JToken.FromObject(val8));
            return obj;
        }
        /// <summary>
        /// A Dictionary&lt;string, int&gt; value becomes a nested object whose property names are
        /// the dictionary keys.
        /// </summary>
        public static JObject Make<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9>(string key0, T0 val0, string key1, T1 val1, string key2, T2 val2, string key3, T3 val3, string key4, T4 val4, string key5, T5 val5, string key6, T6 val6, string key7, T7 val7, string key8, T8 val8, string key9, T9 val9)
        {
            JObject obj = new JObject();
            obj.Add(key0, JToken.FromObject(val0));
            obj.Add(key1, JToken.FromObject(val1));
            obj.Add(key2, JToken.FromObject(val2));
            obj.Add(key3, JToken.FromObject(val3));
            obj.Add(key4, JToken.FromObject(val4));
            obj.Add(key5, JToken.FromObject(val5));
            obj.Add(key6, JToken.FromObject(val6));
            obj.Add(key7, JToken.FromObject(val7));
            obj.Add(key8, JToken.FromObject(val8));
            obj.Add(key9, JToken.FromObject(val9));
            return obj;
        }
        /// <summary>
        /// Passing the same object as two values serializes it twice into two independent subtrees.
        /// Editing one subtree later does not touch the other.
        /// </summary>
        public static JObject Make<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10>(string key0, T0 val0, string key1, T1 val1, string key2, T2 val2, string key3, T3 val3, string key4, T4 val4, string key5, T5 val5, string key6, T6 val6, string key7, T7 val7, string key8, T8 val8, string key9, T9 val9, string key10, T10 val10)
        {
            JObject obj = new JObject();
            obj.Add(key0, JToken.FromObject(val0));
            obj.Add(key1, JToken.FromObject(val1));
            obj.Add(key2, JToken.FromObject(val2));
            obj.Add(key3, JToken.FromObject(val3));
            obj.Add(key4, JToken.FromObject(val4));
            obj.Add(key5, JToken.FromObject(val5));
            obj.Add(key6, JToken.FromObject(val6));
            obj.Add(key7, JToken.FromObject(val7));
            obj.Add(key8, JToken.FromObject(val8));
            obj.Add(key9, JToken.FromObject(val9));
            obj.Add(key10, JToken.FromObject(val10));
            return obj;
        }
        /// <summary>
        /// A List&lt;T&gt; or an array becomes a JSON array of its elements, each serialized in
        /// turn.
        /// </summary>
        public static JObject Make<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11>(string key0, T0 val0, string key1, T1 val1, string key2, T2 val2, string key3, T3 val3, string key4, T4 val4, string key5, T5 val5, string key6, T6 val6, string key7, T7 val7, string key8, T8 val8, string key9, T9 val9, string key10, T10 val10, string key11, T11 val11)
        {
            JObject obj = new JObject();
            obj.Add(key0, JToken.FromObject(val0));
            obj.Add(key1, JToken.FromObject(val1));
            obj.Add(key2, JToken.FromObject(val2));
            obj.Add(key3, JToken.FromObject(val3));
            obj.Add(key4, JToken.FromObject(val4));
            obj.Add(key5, JToken.FromObject(val5));
            obj.Add(key6, JToken.FromObject(val6));
            obj.Add(key7, JToken.FromObject(val7));
            obj.Add(key8, JToken.FromObject(val8));
            obj.Add(key9, JToken.FromObject(val9));
            obj.Add(key10, JToken.FromObject(val10));
            obj.Add(key11, JToken.FromObject(val11));
            return obj;
        }
        /// <summary>
        /// Each value is serialized on its own by JToken.FromObject, so one value that cannot be
        /// serialized stops the whole build at that pair.
        /// </summary>
        public static JObject Make<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12>(string key0, T0 val0, string key1, T1 val1, string key2, T2 val2, string key3, T3 val3, string key4, T4 val4, string key5, T5 val5, string key6, T6 val6, string key7, T7 val7, string key8, T8 val8, string key9, T9 val9, string key10, T10 val10, string key11, T11 val11, string key12, T12 val12)
        {
            JObject obj = new JObject();
            obj.Add(key0, JToken.FromObject(val0));
            obj.Add(key1, JToken.FromObject(val1));
            obj.Add(key2, JToken.FromObject(val2));
            obj.Add(key3, JToken.FromObject(val3));
            obj.Add(key4, JToken.FromObject(val4));
            obj.Add(key5, JToken.FromObject(val5));
            obj.Add(key6, JToken.FromObject(val6));
            obj.Add(key7, JToken.FromObject(val7));
            obj.Add(key8, JToken.FromObject(val8));
            obj.Add(key9, JToken.FromObject(val9));
            obj.Add(key10, JToken.FromObject(val10));
            obj.Add(key11, JToken.FromObject(val11));
            obj.Add(key12, JToken.FromObject(val12));
            return obj;
        }
        /// <summary>
        /// Fourteen pairs are added in order, so later keys appear after earlier ones when written
        /// out.
        /// </summary>
        public static JObject Make<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13>(string key0, T0 val0, string key1, T1 val1, string key2, T2 val2, string key3, T3 val3, string key4, T4 val4, string key5, T5 val5, string key6, T6 val6, string key7, T7 val7, string key8, T8 val8, string key9, T9 val9, string key10, T10 val10, string key11, T11 val11, string key12, T12 val12, string key13, T13 val13)
        {
            JObject obj = new JObject();
            obj.Add(key0, JToken.FromObject(val0));
            obj.Add(key1, JToken.FromObject(val1));
            obj.Add(key2, JToken.FromObject(val2));
            obj.Add(key3, JToken.FromObject(val3));
            obj.Add(key4, JToken.FromObject(val4));
            obj.Add(key5, JToken.FromObject(val5));
            obj.Add(key6, JToken.FromObject(val6));
            obj.Add(key7, JToken.FromObject(val7));
            obj.Add(key8, JToken.FromObject(val8));
            obj.Add(key9, JToken.FromObject(val9));
            obj.Add(key10, JToken.FromObject(val10));
            obj.Add(key11, JToken.FromObject(val11));
            obj.Add(key12, JToken.FromObject(val12));
            obj.Add(key13, JToken.FromObject(val13));
            return obj;
        }
        /// <summary>
        /// A duplicate key anywhere in the fifteen pairs throws at its second Add, and nothing is
        /// returned.
        /// </summary>
        public static JObject Make<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14>(string key0, T0 val0, string key1, T1 val1, string key2, T2 val2, string key3, T3 val3, string key4, T4 val4, string key5, T5 val5, string key6, T6 val6, string key7, T7 val7, string key8, T8 val8, string key9, T9 val9, string key10, T10 val10, string key11, T11 val11, string key12, T12 val12, string key13, T13 val13, string key14, T14 val14)
        {
            JObject obj = new JObject();
            obj.Add(key0, JToken.FromObject(val0));
            obj.Add(key1, JToken.FromObject(val1));
            obj.Add(key2, JToken.FromObject(val2));
            obj.Add(key3, JToken.FromObject(val3));
            obj.Add(key4, JToken.FromObject(val4));
            obj.Add(key5, JToken.FromObject(val5));
            obj.Add(key6, JToken.FromObject(val6));
            obj.Add(key7, JToken.FromObject(val7));
            obj.Add(key8, JToken.FromObject(val8));
            obj.Add(key9, JToken.FromObject(val9));
            obj.Add(key10, JToken.FromObject(val10));
            obj.Add(key11, JToken.FromObject(val11));
            obj.Add(key12, JToken.FromObject(val12));
            obj.Add(key13, JToken.FromObject(val13));
            obj.Add(key14, JToken.FromObject(val14));
            return obj;
        }
        /// <summary>
        /// The generic types are inferred per value, so sixteen values of sixteen different types
        /// need no type arguments at the call site.
        /// </summary>
        public static JObject Make<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14, T15>(string key0, T0 val0, string key1, T1 val1, string key2, T2 val2, string key3, T3 val3, string key4, T4 val4, string key5, T5 val5, string key6, T6 val6, string key7, T7 val7, string key8, T8 val8, string key9, T9 val9, string key10, T10 val10, string key11, T11 val11, string key12, T12 val12, string key13, T13 val13, string key14, T14 val14, string key15, T15 val15)
        {
            JObject obj = new JObject();
            obj.Add(key0, JToken.FromObject(val0));
            obj.Add(key1, JToken.FromObject(val1));
            obj.Add(key2, JToken.FromObject(val2));
            obj.Add(key3, JToken.FromObject(val3));
            obj.Add(key4, JToken.FromObject(val4));
            obj.Add(key5, JToken.FromObject(val5));
            obj.Add(key6, JToken.FromObject(val6));
            obj.Add(key7, JToken.FromObject(val7));
            obj.Add(key8, JToken.FromObject(val8));
            obj.Add(key9, JToken.FromObject(val9));
            obj.Add(key10, JToken.FromObject(val10));
            obj.Add(key11, JToken.FromObject(val11));
            obj.Add(key12, JToken.FromObject(val12));
            obj.Add(key13, JToken.FromObject(val13));
            obj.Add(key14, JToken.FromObject(val14));
            obj.Add(key15, JToken.FromObject(val15));
            return obj;
        }
        /// <summary>
        /// Seventeen properties, created fresh on each call; no two calls share tokens.
        /// </summary>
        public static JObject Make<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14, T15, T16>(string key0, T0 val0, string key1, T1 val1, string key2, T2 val2, string key3, T3 val3, string key4, T4 val4, string key5, T5 val5, string key6, T6 val6, string key7, T7 val7, string key8, T8 val8, string key9, T9 val9, string key10, T10 val10, string key11, T11 val11, string key12, T12 val12, string key13, T13 val13, string key14, T14 val14, string key15, T15 val15, string key16, T16 val16)
        {
            JObject obj = new JObject();
            obj.Add(key0, JToken.FromObject(val0));
            obj.Add(key1, JToken.FromObject(val1));
            obj.Add(key2, JToken.FromObject(val2));
            obj.Add(key3, JToken.FromObject(val3));
            obj.Add(key4, JToken.FromObject(val4));
            obj.Add(key5, JToken.FromObject(val5));
            obj.Add(key6, JToken.FromObject(val6));
            obj.Add(key7, JToken.FromObject(val7));
            obj.Add(key8, JToken.FromObject(val8));
            obj.Add(key9, JToken.FromObject(val9));
            obj.Add(key10, JToken.FromObject(val10));
            obj.Add(key11, JToken.FromObject(val11));
            obj.Add(key12, JToken.FromObject(val12));
            obj.Add(key13, JToken.FromObject(val13));
            obj.Add(key14, JToken.FromObject(val14));
            obj.Add(key15, JToken.FromObject(val15));
            obj.Add(key16, JToken.FromObject(val16));
            return obj;
        }
        /// <summary>
        /// Values that are nested objects keep their own member order, while the order of the
        /// eighteen pairs here decides the top-level order.
        /// </summary>
        public static JObject Make<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14, T15, T16, T17>(string key0, T0 val0, string key1, T1 val1, string key2, T2 val2, string key3, T3 val3, string key4, T4 val4, string key5, T5 val5, string key6, T6 val6, string key7, T7 val7, string key8, T8 val8, string key9, T9 val9, string key10, T10 val10, string key11, T11 val11, string key12, T12 val12, string key13, T13 val13, string key14, T14 val14, string key15, T15 val15, string key16, T16 val16, string key17, T17 val17)
        {
            JObject obj = new JObject();
            obj.Add(key0, JToken.FromObject(val0));
            obj.Add(key1, JToken.FromObject(val1));
            obj.Add(key2, JToken.FromObject(val2));
            obj.Add(key3, JToken.FromObject(val3));
            obj.Add(key4, JToken.FromObject(val4));
            obj.Add(key5, JToken.FromObject(val5));
            obj.Add(key6, JToken.FromObject(val6));
            obj.Add(key7, JToken.FromObject(val7));
            obj.Add(key8, JToken.FromObject(val8));
            obj.Add(key9, JToken.FromObject(val9));
            obj.Add(key10, JToken.FromObject(val10));
            obj.Add(key11, JToken.FromObject(val11));
            obj.Add(key12, JToken.FromObject(val12));
            obj.Add(key13, JToken.FromObject(val13));
            obj.Add(key14, JToken.FromObject(val14));
            obj.Add(key15, JToken.FromObject(val15));
            obj.Add(key16, JToken.FromObject(val16));
            obj.Add(key17, JToken.FromObject(val17));
            return obj;
        }
        /// <summary>
        /// Nineteen keys, compared case-sensitively when Add checks for duplicates.
        /// </summary>
        public static JObject Make<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14, T15, T16, T17, T18>(string key0, T0 val0, string key1, T1 val1, string key2, T2 val2, string key3, T3 val3, string key4, T4 val4, string key5, T5 val5, string key6, T6 val6, string key7, T7 val7, string key8, T8 val8, string key9, T9 val9, string key10, T10 val10, string key11, T11 val11, string key12, T12 val12, string key13, T13 val13, string key14, T14 val14, string key15, T15 val15, string key16, T16 val16, string key17, T17 val17, string key18, T18 val18)
        {
            JObject obj = new JObject();
            obj.Add(key0, JToken.FromObject(val0));
            obj.Add(key1, JToken.FromObject(val1));
            obj.Add(key2, JToken.FromObject(val2));
            obj.Add(key3, JToken.FromObject(val3));
            obj.Add(key4, JToken.FromObject(val4));
            obj.Add(key5, JToken.FromObject(val5));
            obj.Add(key6, JToken.FromObject(val6));
            obj.Add(key7, JToken.FromObject(val7));
            obj.Add(key8, JToken.FromObject(val8));
            obj.Add(key9, JToken.FromObject(val9));
            obj.Add(key10, JToken.FromObject(val10));
            obj.Add(key11, JToken.FromObject(val11));
            obj.Add(key12, JToken.FromObject(val12));
            obj.Add(key13, JToken.FromObject(val13));
            obj.Add(key14, JToken.FromObject(val14));
            obj.Add(key15, JToken.FromObject(val15));
            obj.Add(key16, JToken.FromObject(val16));
            obj.Add(key17, JToken.FromObject(val17));
            obj.Add(key18, JToken.FromObject(val18));
            return obj;
        }
        /// <summary>
        /// Twenty pairs: the result is an ordinary JObject, which callers can go on editing with
        /// Add or indexers after it is returned.
        /// </summary>
        public static JObject Make<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14, T15, T16, T17, T18, T19>(string key0, T0 val0, string key1, T1 val1, string key2, T2 val2, string key3, T3 val3, string key4, T4 val4, string key5, T5 val5, string key6, T6 val6, string key7, T7 val7, string key8, T8 val8, string key9, T9 val9, string key10, T10 val10, string key11, T11 val11, string key12, T12 val12, string key13, T13 val13, string key14, T14 val14, string key15, T15 val15, string key16, T16 val16, string key17, T17 val17, string key18, T18 val18, string key19, T19 val19)
        {
            JObject obj = new JObject();
            obj.Add(key0, JToken.FromObject(val0));
            obj.Add(key1, JToken.FromObject(val1));
            obj.Add(key2, JToken.FromObject(val2));
            obj.Add(key3, JToken.FromObject(val3));
            obj.Add(key4, JToken.FromObject(val4));
            obj.Add(key5, JToken.FromObject(val5));
            obj.Add(key6, JToken.FromObject(val6));
            obj.Add(key7, JToken.FromObject(val7));
            obj.Add(key8, JToken.FromObject(val8));
            obj.Add(key9, JToken.FromObject(val9));
            obj.Add(key10, JToken.FromObject(val10));
            obj.Add(key11, JToken.FromObject(val11));
            obj.Add(key12, JToken.FromObject(val12));
            obj.Add(key13, JToken.FromObject(val13));
            obj.Add(key14, JToken.FromObject(val14));
            obj.Add(key15, JToken.FromObject(val15));
            obj.Add(key16, JToken.FromObject(val16));
            obj.Add(key17, JToken.FromObject(val17));
            obj.Add(key18, JToken.FromObject(val18));
            obj.Add(key19, JToken.FromObject(val19));
            return obj;
        }
        /// <summary>
        /// Twenty-one properties; the first exception from FromObject or Add ends the build with
        /// nothing returned.
        /// </summary>
        public static JObject Make<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14, T15, T16, T17, T18, T19, T20>(string key0, T0 val0, string key1, T1 val1, string key2, T2 val2, string key3, T3 val3, string key4, T4 val4, string key5, T5 val5, string key6, T6 val6, string key7, T7 val7, string key8, T8 val8, string key9, T9 val9, string key10, T10 val10, string key11, T11 val11, string key12, T12 val12, string key13, T13 val13, string key14, T14 val14, string key15, T15 val15, string key16, T16 val16, string key17, T17 val17, string key18, T18 val18, string key19, T19 val19, string key20, T20 val20)
        {
            JObject obj = new JObject();
            obj.Add(key0, JToken.FromObject(val0));
            obj.Add(key1, JToken.FromObject(val1));
            obj.Add(key2, JToken.FromObject(val2));
            obj.Add(key3, JToken.FromObject(val3));
            obj.Add(key4, JToken.FromObject(val4));
            obj.Add(key5, JToken.FromObject(val5));
            obj.Add(key6, JToken.FromObject(val6));
            obj.Add(key7, JToken.FromObject(val7));
            obj.Add(key8, JToken.FromObject(val8));
            obj.Add(key9, JToken.FromObject(val9));
            obj.Add(key10, JToken.FromObject(val10));
            obj.Add(key11, JToken.FromObject(val11));
            obj.Add(key12, JToken.FromObject(val12));
            obj.Add(key13, JToken.FromObject(val13));
            obj.Add(key14, JToken.FromObject(val14));
            obj.Add(key15, JToken.FromObject(val15));
            obj.Add(key16, JToken.FromObject(val16));
            obj.Add(key17, JToken.FromObject(val17));
            obj.Add(key18, JToken.FromObject(val18));
            obj.Add(key19, JToken.FromObject(val19));
            obj.Add(key20, JToken.FromObject(val20));
            return obj;
        }
        /// <summary>
        /// Twenty-two pairs, each turned into its own token before it is attached.
        /// </summary>
        public static JObject Make<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14, T15, T16, T17, T18, T19, T20, T21>(string key0, T0 val0, string key1, T1 val1, string key2, T2 val2, string key3, T3 val3, string key4, T4 val4, string key5, T5 val5, string key6, T6 val6, string key7, T7 val7, string key8, T8 val8, string key9, T9 val9, string key10, T10 val10, string key11, T11 val11, string key12, T12 val12, string key13, T13 val13, string key14, T14 val14, string key15, T15 val15, string key16, T16 val16, string key17, T17 val17, string key18, T18 val18, string key19, T19 val19, string key20, T20 val20, string key21, T21 val21)
        {
            JObject obj = new JObject();
            obj.Add(key0, JToken.FromObject(val0));
            obj.Add(key1, JToken.FromObject(val1));
            obj.Add(key2, JToken.FromObject(val2));
            obj.Add(key3, JToken.FromObject(val3));
            obj.Add(key4, JToken.FromObject(val4));
            obj.Add(key5, JToken.FromObject(val5));
            obj.Add(key6, JToken.FromObject(val6));
            obj.Add(key7, JToken.FromObject(val7));
            obj.Add(key8, JToken.FromObject(val8));
            obj.Add(key9, JToken.FromObject(val9));
            obj.Add(key10, JToken.FromObject(val10));
            obj.Add(key11, JToken.FromObject(val11));
            obj.Add(key12, JToken.FromObject(val12));
            obj.Add(key13, JToken.FromObject(val13));
            obj.Add(key14, JToken.FromObject(val14));
            obj.Add(key15, JToken.FromObject(val15));
            obj.Add(key16, JToken.FromObject(val16));
            obj.Add(key17, JToken.FromObject(val17));
            obj.Add(key18, JToken.FromObject(val18));
            obj.Add(key19, JToken.FromObject(val19));
            obj.Add(key20, JToken.FromObject(val20));
            obj.Add(key21, JToken.FromObject(val21));
            return obj;
        }
        /// <summary>
        /// Twenty-three properties in argument order; an empty string is accepted as a key like any
        /// other name.
        /// </summary>
        public static JObject Make<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14, T15, T16, T17, T18, T19, T20, T21, T22>(string key0, T0 val0, string key1, T1 val1, string key2, T2 val2, string key3, T3 val3, string key4, T4 val4, string key5, T5 val5, string key6, T6 val6, string key7, T7 val7, string key8, T8 val8, string key9, T9 val9, string key10, T10 val10, string key11, T11 val11, string key12, T12 val12, string key13, T13 val13, string key14, T14 val14, string key15, T15 val15, string key16, T16 val16, string key17, T17 val17, string key18, T18 val18, string key19, T19 val19, string key20, T20 val20, string key21, T21 val21, string key22, T22 val22)
        {
            JObject obj = new JObject();
            obj.Add(key0, JToken.FromObject(val0));
            obj.Add(key1, JToken.FromObject(val1));
            obj.Add(key2, JToken.FromObject(val2));
            obj.Add(key3, JToken.FromObject(val3));
            obj.Add(key4, JToken.FromObject(val4));
            obj.Add(key5, JToken.FromObject(val5));
            obj.Add(key6, JToken.FromObject(val6));
            obj.Add(key7, JToken.FromObject(val7));
            obj.Add(key8, JToken.FromObject(val8));
            obj.Add(key9, JToken.FromObject(val9));
            obj.Add(key10, JToken.FromObject(val10));
            obj.Add(key11, JToken.FromObject(val11));
            obj.Add(key12, JToken.FromObject(val12));
            obj.Add(key13, JToken.FromObject(val13));
            obj.Add(key14, JToken.FromObject(val14));
            obj.Add(key15, JToken.FromObject(val15));
            obj.Add(key16, JToken.FromObject(val16));
            obj.Add(key17, JToken.FromObject(val17));
            obj.Add(key18, JToken.FromObject(val18));
            obj.Add(key19, JToken.FromObject(val19));
            obj.Add(key20, JToken.FromObject(val20));
            obj.Add(key21, JToken.FromObject(val21));
            obj.Add(key22, JToken.FromObject(val22));
            return obj;
        }
        /// <summary>
        /// Twenty-four pairs. A value that is itself a collection becomes a nested array and is not
        /// spread into further properties.
        /// </summary>
        public static JObject Make<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14, T15, T16, T17, T18, T19, T20, T21, T22, T23>(string key0, T0 val0, string key1, T1 val1, string key2, T2 val2, string key3, T3 val3, string key4, T4 val4, string key5, T5 val5, string key6, T6 val6, string key7, T7 val7, string key8, T8 val8, string key9, T9 val9, string key10, T10 val10, string key11, T11 val11, string key12, T12 val12, string key13, T13 val13, string key14, T14 val14, string key15, T15 val15, string key16, T16 val16, string key17, T17 val17, string key18, T18 val18, string key19, T19 val19, string key20, T20 val20, string key21, T21 val21, string key22, T22 val22, string key23, T23 val23)
        {
            JObject obj = new JObject();
            obj.Add(key0, JToken.FromObject(val0));
            obj.Add(key1, JToken.FromObject(val1));
            obj.Add(key2, JToken.FromObject(val2));
            obj.Add(key3, JToken.FromObject(val3));
            obj.Add(key4, JToken.FromObject(val4));
            obj.Add(key5, JToken.FromObject(val5));
            obj.Add(key6, JToken.FromObject(val6));
            obj.Add(key7, JToken.FromObject(val7));
            obj.Add(key8, JToken.FromObject(val8));
            obj.Add(key9, JToken.FromObject(val9));
            obj.Add(key10, JToken.FromObject(val10));
            obj.Add(key11, JToken.FromObject(val11));
            obj.Add(key12, JToken.FromObject(val12));
            obj.Add(key13, JToken.FromObject(val13));
            obj.Add(key14, JToken.FromObject(val14));
            obj.Add(key15, JToken.FromObject(val15));
            obj.Add(key16, JToken.FromObject(val16));
            obj.Add(key17, JToken.FromObject(val17));
            obj.Add(key18, JToken.FromObject(val18));
            obj.Add(key19, JToken.FromObject(val19));
            obj.Add(key20, JToken.FromObject(val20));
            obj.Add(key21, JToken.FromObject(val21));
            obj.Add(key22, JToken.FromObject(val22));
            obj.Add(key23, JToken.FromObject(val23));
            return obj;
        }
        /// <summary>
        /// Twenty-five properties, each key paired with the value that follows it in the argument
        /// list.
        /// </summary>
        public static JObject Make<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14, T15, T16, T17, T18, T19, T20, T21, T22, T23, T24>(string key0, T0 val0, string key1, T1 val1, string key2, T2 val2, string key3, T3 val3, string key4, T4 val4, string key5, T5 val5, string key6, T6 val6, string key7, T7 val7, string key8, T8 val8, string key9, T9 val9, string key10, T10 val10, string key11, T11 val11, string key12, T12 val12, string key13, T13 val13, string key14, T14 val14, string key15, T15 val15, string key16, T16 val16, string key17, T17 val17, string key18, T18 val18, string key19, T19 val19, string key20, T20 val20, string key21, T21 val21, string key22, T22 val22, string key23, T23 val23, string key24, T24 val24)
        {
            JObject obj = new JObject();
            obj.Add(key0, JToken.FromObject(val0));
            obj.Add(key1, JToken.FromObject(val1));
            obj.Add(key2, JToken.FromObject(val2));
            obj.Add(key3, JToken.FromObject(val3));
            obj.Add(key4, JToken.FromObject(val4));
            obj.Add(key5, JToken.FromObject(val5));
            obj.Add(key6, JToken.FromObject(val6));
            obj.Add(key7, JToken.FromObject(val7));
            obj.Add(key8, JToken.FromObject(val8));
            obj.Add(key9, JToken.FromObject(val9));
            obj.Add(key10, JToken.FromObject(val10));
            obj.Add(key11, JToken.FromObject(val11));
            obj.Add(key12, JToken.FromObject(val12));
            obj.Add(key13, JToken.FromObject(val13));
            obj.Add(key14, JToken.FromObject(val14));
            obj.Add(key15, JToken.FromObject(val15));
            obj.Add(key16, JToken.FromObject(val16));
            obj.Add(key17, JToken.FromObject(val17));
            obj.Add(key18, JToken.FromObject(val18));
            obj.Add(key19, JToken.FromObject(val19));
            obj.Add(key20, JToken.FromObject(val20));
            obj.Add(key21, JToken.FromObject(val21));
            obj.Add(key22, JToken.FromObject(val22));
            obj.Add(key23, JToken.FromObject(val23));
            obj.Add(key24, JToken.FromObject(val24));
            return obj;
        }
        /// <summary>
        /// Twenty-six pairs, with the generic types again inferred from the values.
        /// </summary>
        public static JObject Make<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14, T15, T16, T17, T18, T19, T20, T21, T22, T23, T24, T25>(string key0, T0 val0, string key1, T1 val1, string key2, T2 val2, string key3, T3 val3, string key4, T4 val4, string key5, T5 val5, string key6, T6 val6, string key7, T7 val7, string key8, T8 val8, string key9, T9 val9, string key10, T10 val10, string key11, T11 val11, string key12, T12 val12, string key13, T13 val13, string key14, T14 val14, string key15, T15 val15, string key16, T16 val16, string key17, T17 val17, string key18, T18 val18, string key19, T19 val19, string key20, T20 val20, string key21, T21 val21, string key22, T22 val22, string key23, T23 val23, string key24, T24 val24, string key25, T25 val25)
        {
            JObject obj = new JObject();
            obj.Add(key0, JToken.FromObject(val0));
            obj.Add(key1, JToken.FromObject(val1));
            obj.Add(key2, JToken.FromObject(val2));
            obj.Add(key3, JToken.FromObject(val3));
            obj.Add(key4, JToken.FromObject(val4));
            obj.Add(key5, JToken.FromObject(val5));
            obj.Add(key6, JToken.FromObject(val6));
            obj.Add(key7, JToken.FromObject(val7));
            obj.Add(key8, JToken.FromObject(val8));
            obj.Add(key9, JToken.FromObject(val9));
            obj.Add(key10, JToken.FromObject(val10));
            obj.Add(key11, JToken.FromObject(val11));
            obj.Add(key12, JToken.FromObject(val12));
            obj.Add(key13, JToken.FromObject(val13));
            obj.Add(key14, JToken.FromObject(val14));
            obj.Add(key15, JToken.FromObject(val15));
            obj.Add(key16, JToken.FromObject(val16));
            obj.Add(key17, JToken.FromObject(val17));
            obj.Add(key18, JToken.FromObject(val18));
            obj.Add(key19, JToken.FromObject(val19));
            obj.Add(key20, JToken.FromObject(val20));
            obj.Add(key21, JToken.FromObject(val21));
            obj.Add(key22, JToken.FromObject(val22));
            obj.Add(key23, JToken.FromObject(val23));
            obj.Add(key24, JToken.FromObject(val24));
            obj.Add(key25, JToken.FromObject(val25));
            return obj;
        }
        /// <summary>
        /// Twenty-seven properties; duplicate keys throw just as in the smaller overloads.
        /// </summary>
        public static JObject Make<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14, T15, T16, T17, T18, T19, T20, T21, T22, T23, T24, T25, T26>(string key0, T0 val0, string key1, T1 val1, string key2, T2 val2, string key3, T3 val3, string key4, T4 val4, string key5, T5 val5, string key6, T6 val6, string key7, T7 val7, string key8, T8 val8, string key9, T9 val9, string key10, T10 val10, string key11, T11 val11, string key12, T12 val12, string key13, T13 val13, string key14, T14 val14, string key15, T15 val15, string key16, T16 val16, string key17, T17 val17, string key18, T18 val18, string key19, T19 val19, string key20, T20 val20, string key21, T21 val21, string key22, T22 val22, string key23, T23 val23, string key24, T24 val24, string key25, T25 val25, string key26, T26 val26)
        {
            JObject obj = new JObject();
            obj.Add(key0, JToken.FromObject(val0));
            obj.Add(key1, JToken.FromObject(val1));
            obj.Add(key2, JToken.FromObject(val2));
            obj.Add(key3, JToken.FromObject(val3));
            obj.Add(key4, JToken.FromObject(val4));
            obj.Add(key5, JToken.FromObject(val5));
            obj.Add(key6, JToken.FromObject(val6));
            obj.Add(key7, JToken.FromObject(val7));
            obj.Add(key8, JToken.FromObject(val8));
            obj.Add(key9, JToken.FromObject(val9));
            obj.Add(key10, JToken.FromObject(val10));
            obj.Add(key11, JToken.FromObject(val11));
            obj.Add(key12, JToken.FromObject(val12));
            obj.Add(key13, JToken.FromObject(val13));
            obj.Add(key14, JToken.FromObject(val14));
            obj.Add(key15, JToken.FromObject(val15));
            obj.Add(key16, JToken.FromObject(val16));
            obj.Add(key17, JToken.FromObject(val17));
            obj.Add(key18, JToken.FromObject(val18));
            obj.Add(key19, JToken.FromObject(val19));
            obj.Add(key20, JToken.FromObject(val20));
            obj.Add(key21, JToken.FromObject(val21));
            obj.Add(key22, JToken.FromObject(val22));
            obj.Add(key23, JToken.FromObject(val23));
            obj.Add(key24, JToken.FromObject(val24));
            obj.Add(key25, JToken.FromObject(val25));
            obj.Add(key26, JToken.FromObject(val26));
            return obj;
        }
        /// <summary>
        /// Twenty-eight pairs, added one at a time in the order given.
        /// </summary>
        public static JObject Make<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14, T15, T16, T17, T18, T19, T20, T21, T22, T23, T24, T25, T26, T27>(string key0, T0 val0, string key1, T1 val1, string key2, T2 val2, string key3, T3 val3, string key4, T4 val4, string key5, T5 val5, string key6, T6 val6, string key7, T7 val7, string key8, T8 val8, string key9, T9 val9, string key10, T10 val10, string key11, T11 val11, string key12, T12 val12, string key13, T13 val13, string key14, T14 val14, string key15, T15 val15, string key16, T16 val16, string key17, T17 val17, string key18, T18 val18, string key19, T19 val19, string key20, T20 val20, string key21, T21 val21, string key22, T22 val22, string key23, T23 val23, string key24, T24 val24, string key25, T25 val25, string key26, T26 val26, string key27, T27 val27)
        {
            JObject obj = new JObject();
            obj.Add(key0, JToken.FromObject(val0));
            obj.Add(key1, JToken.FromObject(val1));
            obj.Add(key2, JToken.FromObject(val2));
            obj.Add(key3, JToken.FromObject(val3));
            obj.Add(key4, JToken.FromObject(val4));
            obj.Add(key5, JToken.FromObject(val5));
            obj.Add(key6, JToken.FromObject(val6));
            obj.Add(key7, JToken.FromObject(val7));
            obj.Add(key8, JToken.FromObject(val8));
            obj.Add(key9, JToken.FromObject(val9));
            obj.Add(key10, JToken.FromObject(val10));
            obj.Add(key11, JToken.FromObject(val11));
            obj.Add(key12, JToken.FromObject(val12));
            obj.Add(key13, JToken.FromObject(val13));
            obj.Add(key14, JToken.FromObject(val14));
            obj.Add(key15, JToken.FromObject(val15));
            obj.Add(key16, JToken.FromObject(val16));
            obj.Add(key17, JToken.FromObject(val17));
            obj.Add(key18, JToken.FromObject(val18));
            obj.Add(key19, JToken.FromObject(val19));
            obj.Add(key20, JToken.FromObject(val20));
            obj.Add(key21, JToken.FromObject(val21));
            obj.Add(key22, JToken.FromObject(val22));
            obj.Add(key23, JToken.FromObject(val23));
            obj.Add(key24, JToken.FromObject(val24));
            obj.Add(key25, JToken.FromObject(val25));
            obj.Add(key26, JToken.FromObject(val26));
            obj.Add(key27, JToken.FromObject(val27));
            return obj;
        }
        /// <summary>
        /// Twenty-nine properties; each value is serialized at call time, so its later changes are
        /// not reflected.
        /// </summary>
        public static JObject Make<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14, T15, T16, T17, T18, T19, T20, T21, T22, T23, T24, T25, T26, T27, T28>(string key0, T0 val0, string key1, T1 val1, string key2, T2 val2, string key3, T3 val3, string key4, T4 val4, string key5, T5 val5, string key6, T6 val6, string key7, T7 val7, string key8, T8 val8, string key9, T9 val9, string key10, T10 val10, string key11, T11 val11, string key12, T12 val12, string key13, T13 val13, string key14, T14 val14, string key15, T15 val15, string key16, T16 val16, string key17, T17 val17, string key18, T18 val18, string key19, T19 val19, string key20, T20 val20, string key21, T21 val21, string key22, T22 val22, string key23, T23 val23, string key24, T24 val24, string key25, T25 val25, string key26, T26 val26, string key27, T27 val27, string key28, T28 val28)
        {
            JObject obj = new JObject();
            obj.Add(key0, JToken.FromObject(val0));
            obj.Add(key1, JToken.FromObject(val1));
            obj.Add(key2, JToken.FromObject(val2));
            obj.Add(key3, JToken.FromObject(val3));
            obj.Add(key4, JToken.FromObject(val4));
            obj.Add(key5, JToken.FromObject(val5));
            obj.Add(key6, JToken.FromObject(val6));
            obj.Add(key7, JToken.FromObject(val7));
            obj.Add(key8, JToken.FromObject(val8));
            obj.Add(key9, JToken.FromObject(val9));
            obj.Add(key10, JToken.FromObject(val10));
            obj.Add(key11, JToken.FromObject(val11));
            obj.Add(key12, JToken.FromObject(val12));
            obj.Add(key13, JToken.FromObject(val13));
            obj.Add(key14, JToken.FromObject(val14));
            obj.Add(key15, JToken.FromObject(val15));
            obj.Add(key16, JToken.FromObject(val16));
            obj.Add(key17, JToken.FromObject(val17));
            obj.Add(key18, JToken.FromObject(val18));
            obj.Add(key19, JToken.FromObject(val19));
            obj.Add(key20, JToken.FromObject(val20));
            obj.Add(key21, JToken.FromObject(val21));
            obj.Add(key22, JToken.FromObject(val22));
            obj.Add(key23, JToken.FromObject(val23));
            obj.Add(key24, JToken.FromObject(val24));
            obj.Add(key25, JToken.FromObject(val25));
            obj.Add(key26, JToken.FromObject(val26));
            obj.Add(key27, JToken.FromObject(val27));
            obj.Add(key28, JToken.FromObject(val28));
            return obj;
        }
        /// <summary>
        /// The largest builder, with thirty pairs. Objects with more properties are built by
        /// starting from Make() and calling Add, or by serializing a whole object through Make(this
        /// object).
        /// </summary>
        public static JObject Make<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14, T15, T16, T17, T18, T19, T20, T21, T22, T23, T24, T25, T26, T27, T28, T29>(string key0, T0 val0, string key1, T1 val1, string key2, T2 val2, string key3, T3 val3, string key4, T4 val4, string key5, T5 val5, string key6, T6 val6, string key7, T7 val7, string key8, T8 val8, string key9, T9 val9, string key10, T10 val10, string key11, T11 val11, string key12, T12 val12, string key13, T13 val13, string key14, T14 val14, string key15, T15 val15, string key16, T16 val16, string key17, T17 val17, string key18, T18 val18, string key19, T19 val19, string key20, T20 val20, string key21, T21 val21, string key22, T22 val22, string key23, T23 val23, string key24, T24 val24, string key25, T25 val25, string key26, T26 val26, string key27, T27 val27, string key28, T28 val28, string key29, T29 val29)
        {
            JObject obj = new JObject();
            obj.Add(key0, JToken.FromObject(val0));
            obj.Add(key1, JToken.FromObject(val1));
            obj.Add(key2, JToken.FromObject(val2));
            obj.Add(key3, JToken.FromObject(val3));
            obj.Add(key4, JToken.FromObject(val4));
            obj.Add(key5, JToken.FromObject(val5));
            obj.Add(key6, JToken.FromObject(val6));
            obj.Add(key7, JToken.FromObject(val7));
            obj.Add(key8, JToken.FromObject(val8));
            obj.Add(key9, JToken.FromObject(val9));
            obj.Add(key10, JToken.FromObject(val10));
            obj.Add(key11, JToken.FromObject(val11));
            obj.Add(key12, JToken.FromObject(val12));
            obj.Add(key13, JToken.FromObject(val13));
            obj.Add(key14, JToken.FromObject(val14));
            obj.Add(key15, JToken.FromObject(val15));
            obj.Add(key16, JToken.FromObject(val16));
            obj.Add(key17, JToken.FromObject(val17));
            obj.Add(key18, JToken.FromObject(val18));
            obj.Add(key19, JToken.FromObject(val19));
            obj.Add(key20, JToken.FromObject(val20));
            obj.Add(key21, JToken.FromObject(val21));
            obj.Add(key22, JToken.FromObject(val22));
            obj.Add(key23, JToken.FromObject(val23));
            obj.Add(key24, JToken.FromObject(val24));
            obj.Add(key25, JToken.FromObject(val25));
            obj.Add(key26, JToken.FromObject(val26));
            obj.Add(key27, JToken.FromObject(val27));
            obj.Add(key28, JToken.FromObject(val28));
            obj.Add(key29, JToken.FromObject(val29));
            // The finished object has thirty properties in argument order, ready to be written out
            // or passed straight to a keyed Unmake with the same keys.
            return obj;
        }
    }
}
