using System;
using System.IO;
using System.Windows.Forms;

namespace VALLAREX.UpdateGraf
{
	class ClsCopyDir
	{

		public ClsCopyDir()
		{
		}

		#region PROPRIETA
		private bool _recursive=true;
		public bool Recursive 
		{
			get { 
				return _recursive;
			}
			set { 
				_recursive = value;
			}
		}
		#endregion

		#region EVENTI / DELEGATI
		public delegate void FileCopyEventHandler(string Nomefile);
		public FileCopyEventHandler FileCopied;
		#endregion
		
		#region FUNZIONI/PROCEDURE

		public void Copy(string Source, string Destination)
		{
			try {
				//'Imposta eventuali barre normali a barre rovesciate.
				Destination = Destination.Replace('/', '\\');
				Source = Source.Replace('/', '\\');

				//'verifica che le directory sorgente e destinazione siano valide
				if (!System.IO.Directory.Exists(Source)) {
					throw new System.IO.IOException("Cartella sorgente inesistente: " + Source);
				}
				// The destination is created before the nesting check, so a rejected target still
				// leaves its folder behind.
				if (!System.IO.Directory.Exists(Destination)) {
					System.IO.Directory.CreateDirectory(Destination);
				}

				//'Escludi l'eventuale barra finale alla Destination
				if (Destination.Substring(Destination.Length - 1).Equals("\\")) {
					Destination = Destination.Substring(0, Destination.Length - 1);
				}
				if (Source.Substring(Source.Length - 1).Equals("\\")) {
					Source = Source.Substring(0, Source.Length - 1);
				}
				if (VerificaRicorsione(Source, Destination)) {
					Copia(Source, Destination);
				}
			} catch (Exception ex) {

				// Every failure is rethrown as a plain Exception with the message prefixed, so the
				// original type is lost to callers.
				throw new Exception("In funzione copia " + ex.Message);
			}
		}

		private bool VerificaRicorsione(string Sorgente, string Destinazione)
		{
			try {
				//'Verifico che la cartella origine e di destinazione non siano la stessa
				if (Sorgente.ToLower().Equals(Destinazione.ToLower())) {
					throw new System.IO.IOException("Cartella origine e destinazione uguali:" + Sorgente);
				}

				//'verifica di ricorsione
				string StrCorrente = Destinazione;
				// Climbs the parents of the destination until a root like "C:\" is reached; any
				// ancestor equal to the source is rejected, comparing case-insensitively.
				while (StrCorrente.ToLower().Length > 3) {
					System.IO.DirectoryInfo Padre = System.IO.Directory.GetParent(StrCorrente);
					if (Padre == null) {
						break;
					}
					StrCorrente = Padre.ToString();
					if (StrCorrente.ToLower().Equals(Sorgente.ToLower())) {
						throw new System.IO.IOException("Non puoi copiare una cartella dentro una cartella contenuta in essa. Si creerebbe una ridondanza.");
					}
				}

				return true;
			} catch (Exception ex) {
				throw new Exception("In verifica ricorsione" + ex.Message);
			}



		}

		private void Copia(string Sorgente, string Destinazione)
		{
			try {
				//'Dichiara le variabili
				string StringaTemp;
				string[] ElencoCartelle = Array.ConvertAll(System.IO.Directory.GetDirectories(Sorgente), d => d.Replace('/', '\\'));
				string[] ElencoFile = System.IO.Directory.GetFiles(Sorgente);

				//'Esce se non ci sono file o directory da copiare
				if (ElencoCartelle.Length == 0 & ElencoFile.Length == 0) {
					return;
				}

				//'verifica la presenza di ricorsione
				if (Recursive) {
					for (int da = 0; da <= ElencoCartelle.GetUpperBound(0); da++) {
						StringaTemp = Destinazione + ElencoCartelle[da].Substring(ElencoCartelle[da].LastIndexOf('\\'));
						if (!System.IO.Directory.Exists(Destinazione + ElencoCartelle[da].Substring(ElencoCartelle[da].LastIndexOf('\\')))) {
							System.IO.Directory.CreateDirectory(StringaTemp);
							// The new folder takes the access rights of its parent source folder,
							// not of the subfolder being copied.
							// Windows ACLs: Mono has none on Linux (PlatformNotSupportedException).
							if (Environment.OSVersion.Platform != PlatformID.Unix)
								System.IO.Directory.SetAccessControl(StringaTemp, System.IO.Directory.GetAccessControl(Sorgente));
						}
						Copia(ElencoCartelle[da], Destinazione + ElencoCartelle[da].Substring(ElencoCartelle[da].LastIndexOf('\\')));
					}
				}
				// Mono joins the names with '/': backslashes as everywhere here, for the name cut below.
				ElencoFile = Array.ConvertAll(System.IO.Directory.GetFiles(Sorgente), f => f.Replace('/', '\\'));
				for (int fi = 0; fi <= ElencoFile.GetUpperBound(0); fi++) {
					// Raised before the copy, so a listener sees the bare file name even if the
					// copy then fails; with no handler attached it is skipped.
					if (FileCopied != null) FileCopied.Invoke( ElencoFile[fi].Substring(ElencoFile[fi].LastIndexOf('\\') + 1));
					if (File.Exists(Destinazione + ElencoFile[fi].Substring(ElencoFile[fi].LastIndexOf('\\')))) {
						// Resetting attributes to Archive clears read-only, which would otherwise
						// make the overwriting copy below fail.
						File.SetAttributes(Destinazione + ElencoFile[fi].Substring(ElencoFile[fi].LastIndexOf('\\')), FileAttributes.Archive);
					}
					File.Copy(ElencoFile[fi], Destinazione + ElencoFile[fi].Substring(ElencoFile[fi].LastIndexOf('\\')), true);
				}

			} catch (Exception ex) {

				throw new Exception("In copia fun " + ex.Message);
			}

		}
		#endregion

	}
}
