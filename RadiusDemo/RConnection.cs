namespace RadiusDemo
{
    /// <summary>
    /// One connection row of an IconListBox: its name is the row's text, and a state of CONNECTED
    /// puts the green ball before it.
    /// </summary>
    public class RConnection
    {
        public const int CONNECTED = 1;

        public string name;
        public int state;

        public override string ToString()
        {
            return name;
        }
    }
}
