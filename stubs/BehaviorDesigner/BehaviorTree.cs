// Stand-in for Behavior Designer: a behaviour tree's shared variables, kept by name.
using System.Collections.Generic;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    public class BehaviorTree : MonoBehaviour
    {
        public readonly Dictionary<string, object> variables = new Dictionary<string, object>();

        public void SetVariableValue(string name, object value)
        {
            variables[name] = value;
        }
    }
}
