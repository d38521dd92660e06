/*
 * Lets an item such as an activity, practice or task row take part in removing a value from a
 * preference list. Remove receives the value as an untyped object, so each implementation decides
 * how to match it against its own data.
 */
namespace VALLAREX.Cosmo.Interop
{
    public interface IOperatorPreferencesRemoveValue
    {
        /// <summary>
        /// Ogni Bipart implementante questo metodo che ritorna null indica al metodo che rimuova un valore dalla lista
        /// di valori introdotto come parametro
        /// </summary>
        /// <param name="valueToRemove">valore da rimuovere</param>
        /// <returns></returns>
        /// <remarks>
        /// il metodo che detiene la lista è AAAPreferences.RemoveValue dove viene passato come parametro l'oggetto che detiene
        /// il metodo (quindi un oggetto righo attività, pratica, lavoro)
        /// </remarks>
        bool Remove(object valueToRemove);
    }
}
