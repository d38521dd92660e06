namespace Start
{
    /// <summary>
    /// Enumerazioni di Start.
    /// </summary>
    static class Enumerazioni
    {
        /// <summary>
        /// Azioni di componenti.exe (BPointSp.GestioneComponenti): -cpy, -cpy -force, -reg, -cpreg.
        /// </summary>
        public enum AzComponenti
        {
            CPY,
            FORCECPY,
            REG,
            CPR
        }
    }
}
