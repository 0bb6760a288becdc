/*
 * A named category whose Enabled flag, true by default, lets Logger drop that group's messages.
 */
namespace XLog
{
    public class LogGroup
    {
        public LogGroup(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public bool Enabled { get; set; } = true;
    }
}
