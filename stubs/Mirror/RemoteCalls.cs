// Stand-in for Mirror's Mirror.RemoteCalls: finds the weaver-style UserCode_<name> method behind a command or RPC and (de)serializes its arguments with the generated writers and readers.
using System;
using System.Linq;
using System.Reflection;

namespace Mirror.RemoteCalls;

public static class RemoteCallHelper
{
    const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

    /// <summary>
    /// This stub looks the UserCode_ method up by reflection on the type and its bases, up to
    /// NetworkBehaviour, on each call. Mirror's RemoteCallHelper instead keeps a table of invoker
    /// delegates that generated code registers under each method hash.
    /// </summary>
    static MethodInfo Find(Type type, string functionName)
    {
        for (Type t = type; t != typeof(NetworkBehaviour); t = t.BaseType)
        {
            MethodInfo method = t.GetMethod("UserCode_" + functionName, Flags);
            if (method != null)
            {
                return method;
            }
        }
        throw new MissingMethodException(type.Name, "UserCode_" + functionName);
    }

    static int Hash(MethodInfo method) { return (method.DeclaringType.FullName + ":" + method.Name.Substring(9)).GetStableHashCode(); }

    public static int GetMethodHash(Type type, string functionName) { return Hash(Find(type, functionName)); }

    public static MethodInfo GetMethod(Type type, int functionHash)
    {
        for (Type t = type; t != typeof(NetworkBehaviour); t = t.BaseType)
        {
            MethodInfo method = t.GetMethods(Flags).FirstOrDefault(m => m.Name.StartsWith("UserCode_") && Hash(m) == functionHash);
            if (method != null)
            {
                return method;
            }
        }
        return null;
    }

    public static bool RequiresAuthority(MethodInfo userCode)
    {
        MethodInfo command = userCode.DeclaringType.GetMethod(userCode.Name.Substring(9), Flags);
        CommandAttribute attribute = command != null ? command.GetCustomAttribute<CommandAttribute>() : null;
        return attribute == null || attribute.requiresAuthority;
    }

    internal static ArraySegment<byte> WriteArgs(Type type, string functionName, object[] args)
    {
        NetworkWriter writer = new NetworkWriter();
        ParameterInfo[] parameters = Find(type, functionName).GetParameters();
        for (int i = 0; i < parameters.Length; i++)
        {
            WriteValue(writer, parameters[i].ParameterType, args[i]);
        }
        return writer.ToArraySegment();
    }

    public static object[] ReadArgs(MethodInfo method, ArraySegment<byte> payload)
    {
        NetworkReader reader = new NetworkReader(payload);
        return method.GetParameters().Select(p => ReadValue(reader, p.ParameterType)).ToArray();
    }

    // Writer<T>.write for the declared type; an enum without a writer goes as Int32, a NetworkBehaviour as netId and component index
    public static void WriteValue(NetworkWriter writer, Type type, object value)
    {
        Delegate write = (Delegate)typeof(Writer<>).MakeGenericType(type).GetField("write").GetValue(null);
        if (write != null)
        {
            write.DynamicInvoke(writer, value);
        }
        else if (type.IsEnum)
        {
            writer.WriteInt32(Convert.ToInt32(value));
        }
        else if (typeof(NetworkBehaviour).IsAssignableFrom(type))
        {
            writer.WriteNetworkBehaviour((NetworkBehaviour)value);
        }
        else
        {
            throw new InvalidOperationException("No writer for " + type);
        }
    }

    public static object ReadValue(NetworkReader reader, Type type)
    {
        Delegate read = (Delegate)typeof(Reader<>).MakeGenericType(type).GetField("read").GetValue(null);
        if (read != null)
        {
            return read.DynamicInvoke(reader);
        }
        if (type.IsEnum)
        {
            return Enum.ToObject(type, reader.ReadInt32());
        }
        if (typeof(NetworkBehaviour).IsAssignableFrom(type))
        {
            NetworkBehaviour behaviour = reader.ReadNetworkBehaviourSyncVar().Find();
            return type.IsInstanceOfType(behaviour) ? behaviour : null;
        }
        throw new InvalidOperationException("No reader for " + type);
    }
}
