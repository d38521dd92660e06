namespace VALLAREX.Cosmo.Interop {
    using System.Collections;


    /// <summary>
    /// lista di ITemplateServiceCode
    /// </summary>
    public interface ITemplateServiceCodeList : IList {

        /// <summary>
        /// filtra la lista
        /// </summary>
        /// <param name="templateId">id del modello</param>
        /// <param name="activityId">id dell'attività</param>
        /// <param name="taskId">id del lavoro</param>
        /// <param name="defined">true se devono essere presi solo i ServiceCode di cui il modello è titolare</param>
        /// <returns>la lista filtrata</returns>
        ITemplateServiceCodeList Filter(int templateId, int? activityId, int? taskId, bool defined);
    }
}
