// Stand-in for the Unity engine's Java bridge (AndroidJavaClass / AndroidJavaObject), headless and off
// the device. The class "com.jaldelio.HTSDK" is routed to the platform-SDK stand-in
// (PlatformSDK.HTSDKPlatform): calls go by name to its method of that name. Any other Java class
// constructs and accepts every call, as does a method the stand-in does not have.
using System;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        protected Type m_type;
        protected object m_target;

        internal AndroidJavaObject(Type type, object target)
        {
            m_type = type;
            m_target = target;
        }

        public void Call(string methodName, params object[] args)
        {
            Invoke(methodName, m_target, args);
        }

        protected object Invoke(string methodName, object target, object[] args)
        {
            MethodInfo method = m_type == null ? null : m_type.GetMethod(methodName);
            if (method == null)
            {
                return null;
            }
            object result = method.Invoke(target, args);
            if (result != null && !method.ReturnType.IsPrimitive && method.ReturnType != typeof(string))
            {
                return new AndroidJavaObject(result.GetType(), result);
            }
            return result;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className == "com.jaldelio.HTSDK" ? typeof(PlatformSDK.HTSDKPlatform) : null, null)
        {
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Invoke(methodName, null, args);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            object result = Invoke(methodName, null, args);
            return result == null ? default(T) : (T)result;
        }
    }
}
