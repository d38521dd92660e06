namespace VelveDex
{
	// Delegati con cui FrmProgScomp riporta sul thread della form i comandi ricevuti dal servizio.
	public delegate void InitProgressBarDelegate(int value);
	public delegate void InitProgressBarFineDelegate(int value);
	public delegate void UpdateProgressBarDelegate(string filename);
	public delegate void UpdateProgressBarFineDelegate();
	public delegate void NascondiFormScompDelegate();
	public delegate void ChiudiFormScompDelegate();
	public delegate void MostraFormScompDelegate();
}
