// Stand-in for Unity's Java bridge (UnityEngine.AndroidJavaClass/AndroidJavaObject): reaches the activity stand-in.
namespace UnityEngine
{
    public class AndroidJavaObject
    {
        /// <summary>
        /// Calls a void Java method; only the activity answers calls here.
        /// </summary>
        public virtual void Call(string methodName, params object[] args)
        {
            Debug.LogError("AndroidJavaObject: no Java method " + methodName);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        private string m_ClassName;

        public AndroidJavaClass(string className)
        {
            m_ClassName = className;
        }

        /// <summary>
        /// Reads a static Java field; the one the game reads is UnityPlayer.currentActivity.
        /// </summary>
        public FieldType GetStatic<FieldType>(string fieldName)
        {
            if (m_ClassName == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity")
            {
                return (FieldType)(object)AndroidActivity.current;
            }
            Debug.LogError("AndroidJavaClass: no static field " + m_ClassName + "." + fieldName);
            return default(FieldType);
        }
    }
}
