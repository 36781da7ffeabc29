namespace ComfortControl
{
    public enum StoveKind
    {
        /// <summary>
        /// Not showed in current Android application. So basically dead code.
        /// </summary>
        No_Stove=0,
        /// <summary>
        /// Used in current Android application.
        /// </summary>
        Induction=1,
        /// <summary>
        /// Not showed in current Android application. So basically dead code.
        /// </summary>
        Glass_Ceramic=2,
        /// <summary>
        /// Not showed in current Android application. So basically dead code.
        /// </summary>
        Cast_Iron=3,
        /// <summary>
        /// Used in current Android application.
        /// </summary>
        Gas=4
    }
}
