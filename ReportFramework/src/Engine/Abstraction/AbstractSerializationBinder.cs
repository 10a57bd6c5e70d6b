/*
 * Resolves the type names read from a serialized report into runtime types and rejects any type
 * outside a fixed allow-list. A name for a closed generic is split on '[', and each type argument
 * and the generic definition are resolved by recursive calls before the generic is closed over the
 * arguments. A plain name is looked up in the loaded assembly whose simple name matches, and the
 * result must pass IsReportType or a SerializationException ends deserialization.
 */
namespace ReportFramework.Engine.Abstraction {
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Runtime.Serialization;
    using System.Runtime.Serialization.Formatters.Binary;
    
    /// <summary>
    /// Binds the types of a received report, and refuses any type that a report is not made of.
    /// </summary>
    public sealed class AbstractSerializationBinder : System.Runtime.Serialization.SerializationBinder {
        
        /// <summary>
        /// The report framework's own types, System.Drawing's, the primitives and strings, and the generic
        /// lists of these.
        /// </summary>
        private static bool IsReportType(System.Type type) {
            // Only List<T> is accepted among generics. The open definition passes on its own,
            // which lets the recursive lookup of "System.Collections.Generic.List`1" succeed. A
            // closed list passes only if every argument passes in turn, so List<List<string>> is
            // checked one level at a time.
            if (type.IsGenericType) {
                return ((type.GetGenericTypeDefinition() == typeof(List<>))
                            && (type.IsGenericTypeDefinition || Array.TrueForAll(type.GetGenericArguments(), IsReportType)));
            }
            // String is tested on its own because it is not a primitive type.
            return ((type.Assembly == typeof(AbstractSerializationBinder).Assembly)
                        || (type.Assembly == typeof(System.Drawing.Color).Assembly)
                        || type.IsPrimitive
                        || (type == typeof(string)));
        }
        
        public override System.Type BindToType(string assemblyName, string typeName) {
            List<Type> typeArguments = new List<Type>();
            Type baseType = null;
            Type objectType = null;
            try {
                // Example: a List<string> name splits on '[' into
                // "System.Collections.Generic.List`1", an empty piece, and "System.String,
                // mscorlib, Version=…]]".
                if (((typeName.Contains("System.Collections.Generic") && typeName.Contains("[[")) 
                            == true)) {
                    string[] arguments = typeName.Split(new Char[] {
                                '['});
                    foreach (string arg in arguments) {
                        // An argument piece gives the text before its first comma as the type name
                        // ("System.String"). The text between that comma and the first ']' is its
                        // assembly name.
                        if (arg.Contains("Version")) {
                            string ver = arg.Substring((arg.IndexOf(',') + 1));
                            string arrType = ver.Remove(ver.IndexOf(']')).Trim();
                            string type = arg.Remove(arg.IndexOf(','));
                            typeArguments.Add(this.BindToType(arrType, type));
                        } else if (arg.Contains("Generic")) {
                            // The definition piece is resolved against the outer assemblyName.
                            objectType = this.BindToType(assemblyName, arg);
                        }
                    }
                    // If the definition or its arguments were not found, the code falls through to
                    // the plain lookup with the whole generic name.
                    if ((((objectType != null) 
                                && (typeArguments.Count > 0)) == true)) {
                        return objectType.MakeGenericType(typeArguments.ToArray());
                    }
                }
                // Only the simple assembly name, the text before the first comma, is compared, so
                // differing versions still match. The first loaded assembly that matches is
                // searched, and an assembly that is not loaded leaves baseType null.
                string currentAsmName = assemblyName.Split(new Char[] {
                            ','})[0];
                Assembly[] assyms = AppDomain.CurrentDomain.GetAssemblies();
                foreach (Assembly asm in assyms) {
                    if ((asm.FullName.Split(new Char[] {
                                            ','})[0] == currentAsmName)) {
                        baseType = asm.GetType(typeName);
                        break;
                    }
                }
            } catch (Exception exc) {
                throw exc;
            }
            // A name that was not found and a type outside the allow-list both raise the same
            // exception.
            if (((baseType == null) || (IsReportType(baseType) == false))) {
                throw new SerializationException(("Type not allowed in a report: " + typeName));
            }
            return baseType;
        }
    }
}
