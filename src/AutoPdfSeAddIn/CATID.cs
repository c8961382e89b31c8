namespace AutoPdfSeAddIn
{
    /// <summary>
    /// Current Category ID (CATID) reference,
    /// can be found in Program Files\Solid Edge vxx\Program, file seCATIDs.cs
    /// </summary>
    struct CATID
    {
        /// <summary>
        /// Category id written under "Implemented Categories" so the host recognises the class as
        /// an add-in.
        /// </summary>
        public const string SolidEdgeAddIn  = "{26B1D2D1-2B03-11d2-B589-080036E8B802}";

        public const string SEApplication   = "{26618394-09D6-11d1-BA07-080036230602}";
        public const string SEPart          = "{26618396-09D6-11d1-BA07-080036230602}";
        public const string SESheetMetal    = "{26618398-09D6-11d1-BA07-080036230602}";
        public const string SEAssembly      = "{26618395-09D6-11d1-BA07-080036230602}";
        /// <summary>
        /// Drafting environment id; it is the only environment this add-in registers for.
        /// </summary>
        public const string SEDraft         = "{08244193-B78D-11d2-9216-00C04F79BE98}";
    }
}
