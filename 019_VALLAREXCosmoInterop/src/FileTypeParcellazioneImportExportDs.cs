namespace VALLAREX.Cosmo.Interop
{
  public enum FileTypeParcellazioneImportExportDs
  {
    tbpresta, // Prestazioni
    precli, // Anagrafica Cliente
    precon, // Contratti e rinnovi
    tabpre, // Pratiche
    tblistin, //Listini
    tbteslis, // Test listino
    anaparc, // Categorie parcellazione
    parcli, // Relazione Categorie/Sottocategoria
    clapar,
    maspar, // Masterdata parcellazione
    tbsettor,
    tbattiv
  }
}
