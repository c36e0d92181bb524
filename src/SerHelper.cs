/*
 * Converts objects to byte arrays and back with BinaryFormatter, so that ChatMessage and the
 * objects it holds can travel as bytes. Serialize writes the object graph into a memory stream and
 * copies the bytes out. Deserialize reads them back and casts the result to the requested type.
 * While reading, a nested binder resolves every type name in the stream and throws unless that
 * type's assembly is on a short list. For mscorlib, the type must also be a primitive, an enum,
 * string, decimal, DateTime, TimeSpan or Guid, or live in System.Collections.Generic.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO; 

namespace Lib
{
    /// <summary>
    /// 对象序列化
    /// </summary>
    public class SerHelper
    {
        /// <summary>
        /// 将对象序列化到内存流中，返回字节数组。
        /// </summary>
        public static Byte[] Serialize(Object obj)
        {
            //创建一个序列化类的实例 
            BinaryFormatter bf = new BinaryFormatter();
            byte[] buffer;
            using (MemoryStream mem = new MemoryStream())
            {
                bf.Serialize(mem, obj);
                // ToArray copies only the bytes written, not the stream's spare capacity, and the
                // using block then disposes the stream.
                buffer = mem.ToArray();
            }
            return buffer;
        }
        /// <summary> 
        /// 反序列化对象 
        /// </summary>
        public static T Deserialize<T>(byte[] buffer)
        {
            BinaryFormatter bf = new BinaryFormatter();
            // The binder must be set before Deserialize runs, because it is consulted for each
            // type name read from the stream.
            bf.Binder = new AllowedAssemblyBinder();
            T item = default(T);
            using (MemoryStream mem = new MemoryStream(buffer))
            {
                // If the root object is not a T, this throws InvalidCastException; a rejected type
                // has already thrown SerializationException from the binder.
                item = (T)bf.Deserialize(mem);
            }
            return item;
        }

        /// <summary>
        /// 只允许反序列化来自已知程序集的类型（mscorlib 中仅限基本类型、字符串和泛型集合）
        /// </summary>
        private sealed class AllowedAssemblyBinder : SerializationBinder
        {
            private static readonly string[] allowedAssemblies = { "mscorlib", "System.Drawing", "CSkin", "Lib" };

            public override Type BindToType(string assemblyName, string typeName)
            {
                // Drops the version, culture and key parts of the assembly name, so only the short
                // name is compared against the list.
                string shortName = new System.Reflection.AssemblyName(assemblyName).Name;
                if (!allowedAssemblies.Contains(shortName))
                {
                    throw new SerializationException("不允许反序列化的类型: " + typeName);
                }
                // Passing true makes an unresolvable name throw instead of returning null.
                Type type = Type.GetType(typeName + ", " + assemblyName, true);
                if (!IsAllowed(type))
                {
                    throw new SerializationException("不允许反序列化的类型: " + typeName);
                }
                return type;
            }

            /// <summary>
            /// Recurses through array element types and generic arguments. For example,
            /// List&lt;string&gt; passes because both List and string pass, while an array of a
            /// rejected type fails.
            /// </summary>
            private static bool IsAllowed(Type type)
            {
                if (type.IsArray)
                {
                    return IsAllowed(type.GetElementType());
                }
                if (type.IsGenericType && !type.GetGenericArguments().All(IsAllowed))
                {
                    return false;
                }
                string shortName = type.Assembly.GetName().Name;
                if (!allowedAssemblies.Contains(shortName))
                {
                    return false;
                }
                // Types from the other listed assemblies are accepted whole; only mscorlib is
                // narrowed further.
                if (shortName != "mscorlib")
                {
                    return true;
                }
                return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)
                    || type == typeof(DateTime) || type == typeof(TimeSpan) || type == typeof(Guid)
                    || type.Namespace == "System.Collections.Generic";
            }
        }
    }
}
