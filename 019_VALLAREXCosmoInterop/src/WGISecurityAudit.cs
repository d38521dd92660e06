/*
 * Audit hook that writes a warning when a sub-studio's access token does not match a reserved
 * access. The message names the studio but does not include the token.
 */
namespace VALLAREX.Cosmo.Interop
{
  public partial class WGISecurityAudit {


    public void WGIMasterDataNull(string studio, string token) {

      string message = "Il codice token di accesso del sotto studio " + studio + " non corrisponde ad un accesso riservato"
          + " l'invocazione del metodo è stata ignorata per prevenire acquisizioni indebite di informazioni.";

      _auditLog.Warn(message);      
    }
  }
}
