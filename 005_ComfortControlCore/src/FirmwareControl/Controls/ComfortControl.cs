namespace ComfortControl
{
    public abstract class ComfortControl : ComfortDefault, IControl
    {
        protected string CONTROL_VERSION;

        protected ComfortControl() : base()
        {
        }
    }
}
