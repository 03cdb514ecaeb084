// Stand-in for Firebase Analytics (Firebase.Analytics.FirebaseAnalytics, Parameter): no analytics
// server, so each event prints "[analytics] name k1=v1 k2=v2" (parameters in the given order) and a
// user property prints "[analytics] user_property name=value".
using System;
using System.Globalization;
using System.Text;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name, params Parameter[] parameters)
        {
            StringBuilder line = new StringBuilder("[analytics] ").Append(name);
            foreach (Parameter p in parameters)
            {
                line.Append(' ').Append(p.Name).Append('=').Append(p.Value);
            }
            Console.WriteLine(line.ToString());
        }

        public static void SetUserProperty(string name, string property)
        {
            Console.WriteLine("[analytics] user_property " + name + "=" + property);
        }
    }

    public class Parameter
    {
        internal string Name { get; private set; }
        internal string Value { get; private set; }

        public Parameter(string parameterName, string parameterValue)
        {
            Name = parameterName;
            Value = parameterValue;
        }

        public Parameter(string parameterName, long parameterValue)
            : this(parameterName, parameterValue.ToString(CultureInfo.InvariantCulture))
        {
        }

        public Parameter(string parameterName, double parameterValue)
            : this(parameterName, parameterValue.ToString(CultureInfo.InvariantCulture))
        {
        }
    }
}
