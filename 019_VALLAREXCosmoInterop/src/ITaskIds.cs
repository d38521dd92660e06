namespace VALLAREX.Cosmo.Interop {
    /// <summary>
    /// interfaccia che definisce gli id di practice, activity e task
    /// </summary>
    public interface ITaskIds {
        /// <summary>
        /// id del(l') lavoro
        /// </summary>
        int TaskId { get; set; }

        /// <summary>
        /// id della pratica
        /// </summary>
        int PracticeId { get; set; }

        /// <summary>
        /// id dell'attività
        /// </summary>
        int ActivityId { get; set; }
    }
}
