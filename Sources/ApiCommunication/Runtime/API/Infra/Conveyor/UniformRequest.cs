/*
 * A name-value bag built by chaining; WithField overwrites an existing name, so WithField("a",
 * 1).WithField("a", 2) leaves a = 2.
 */
using System.Collections.Generic;

namespace ApiCommunication.API.Infra.Conveyor
{
    public class UniformRequest
    {
        public Dictionary<string, object> Fields { get; } = new Dictionary<string, object>();

        public UniformRequest WithField(string name, object value)
        {
            Fields[name] = value;
            return this;
        }
    }
}
