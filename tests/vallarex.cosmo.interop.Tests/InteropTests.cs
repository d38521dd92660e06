using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Xml;
using VALLAREX.Cosmo.Interop;
using VALLAREX.Cosmo.Interop.Plugins.BuiltIn;
using VALLAREX.Cosmo.Interop.Plugins.Manifest;
using VALLAREX.Cosmo.Interop.Plugins.Operations;
using VALLAREX.DataAccess.Globalization;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VALLAREX.Cosmo.Interop.Tests
{
    public class InteropTests : IDisposable
    {
        readonly string m_Dir = Path.Combine(Path.GetTempPath(), "interoptests" + Guid.NewGuid().ToString("N"));
        // Each test its own configuration name: providers live as long as the process.
        readonly string m_Conf = "_t" + Guid.NewGuid().ToString("N");

        static InteropTests()
        {
            // The machine registry of Mono in a folder of the tests' own (read at the first access).
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), "interopregistry" + Guid.NewGuid().ToString("N")));
        }

        public InteropTests() { Directory.CreateDirectory(m_Dir); }

        public void Dispose() { try { Directory.Delete(m_Dir, true); } catch { } }

        string Write(string pName, string pText)
        {
            string l_path = Path.Combine(m_Dir, pName);
            File.WriteAllText(l_path, pText);
            return l_path;
        }

        [Fact]
        public void SystemParametersComeFromTheManifestOrTheDefaults()
        {
            // No manifest registered for this configuration: the product's defaults.
            Assert.Equal("BPSTUDIO", SystemParameters.PRODUCT_BEHAVIOUR(m_Conf));
            Assert.Equal("Direzione Studio", SystemParameters.PRODUCT_NAME(m_Conf));
            Assert.Equal("Direzione Studio", SystemParameters.PRODUCT_DESCRIPTION(m_Conf));
            Assert.Equal("©2015-" + DateTime.Now.Year + " Northwind Software", SystemParameters.PRODUCT_COPYRIGHT(m_Conf));
            Assert.Equal("Northwind Software", SystemParameters.PRODUCT_TRADEMARK(m_Conf));

            string l_conf2 = m_Conf + "b";
            new ManifestInstallAndUpdate(l_conf2).RegisterPluginsOnRegistry(Write("actual_manifest.xml",
                "<PluginManifest integrationname='BPOINT'><legacyinfo productbehaviour='BPOINT' productname='Nome'" +
                " productdescription='Descrizione' productcopyright='Copyright' producttrademark='Marchio'/></PluginManifest>"));
            Assert.Equal("BPOINT", SystemParameters.PRODUCT_BEHAVIOUR(l_conf2));
            Assert.Equal("Nome", SystemParameters.PRODUCT_NAME(l_conf2));
            Assert.Equal("Descrizione", SystemParameters.PRODUCT_DESCRIPTION(l_conf2));
            Assert.Equal("Copyright", SystemParameters.PRODUCT_COPYRIGHT(l_conf2));
            Assert.Equal("Marchio", SystemParameters.PRODUCT_TRADEMARK(l_conf2));

            // An integration whose manifest lacks a value has no default.
            string l_conf3 = m_Conf + "c";
            new ManifestInstallAndUpdate(l_conf3).RegisterPluginsOnRegistry(Write("other_manifest.xml",
                "<PluginManifest integrationname='CENTRIC'><legacyinfo productname='Nome'/></PluginManifest>"));
            Assert.Equal("Nome", SystemParameters.PRODUCT_NAME(l_conf3));
            Assert.ThrowsAny<Exception>(() => SystemParameters.PRODUCT_TRADEMARK(l_conf3));
        }

        [Fact]
        public void MenuDataSetTakesAPluginMenu()
        {
            DataSet l_menu = MenuInfo.GetMenuDataSet();
            foreach (string l_table in new[] { MenuInfo.TAB_PANE, MenuInfo.TAB_MENUITEM, MenuInfo.TAB_SUBMENU, MenuInfo.TAB_SUBMENUITEM,
                MenuInfo.TAB_OPERATION, MenuInfo.TAB_COBOLOPERATION, MenuInfo.TAB_CODEOPERATION, MenuInfo.TAB_DOCOPERATION,
                MenuInfo.TAB_DRILLOPERATION, MenuInfo.TAB_EXEOPERATION, MenuInfo.TAB_WEBOPERATION, MenuInfo.TAB_OPERATIONPARAM,
                MenuInfo.TAB_IPSOAEXCHANGE, MenuInfo.TAB_PROJECT })
                Assert.NotNull(l_menu.Tables[l_table]);
            foreach (string l_rel in new[] { MenuInfo.FK_MENUPANE, MenuInfo.FK_MENUITEMPARENT, MenuInfo.FK_MENUITEMOPERATION,
                MenuInfo.FK_PANEOPERATION, MenuInfo.FK_SUBMENUITEMSUBMENU, MenuInfo.FK_SUBMENUITEMPARENT, MenuInfo.FK_SUBMENUITEMOPERATION,
                MenuInfo.FK_COBOLOPERATION, MenuInfo.FK_CODEOPERATION, MenuInfo.FK_DOCOPERATION, MenuInfo.FK_DRILLOPERATION,
                MenuInfo.FK_EXEOPERATION, MenuInfo.FK_WEBOPERATION, MenuInfo.FK_OPERATIONPARAM, MenuInfo.FK_DRILLOPERATIONSUBMENU })
                Assert.NotNull(l_menu.Relations[l_rel]);

            // The host menu: one pane with an item running a code operation.
            l_menu.Tables[MenuInfo.TAB_OPERATION].Rows.Add(1, "ophost");
            l_menu.Tables[MenuInfo.TAB_CODEOPERATION].Rows.Add(1, "labelhost");
            l_menu.Tables[MenuInfo.TAB_PANE].Rows.Add(1, "panehost");
            DataRow l_item = l_menu.Tables[MenuInfo.TAB_MENUITEM].NewRow();
            l_item[MenuInfo.COL_PANEID] = 1;
            l_item[MenuInfo.COL_NR] = 1;
            l_item[MenuInfo.COL_OPERATION] = 1;
            l_menu.Tables[MenuInfo.TAB_MENUITEM].Rows.Add(l_item);

            // A plugin menu file with the same ids: a pane with an item and its child, one operation.
            string l_file = Write("menu.xml",
                "<menuds><pane><id>1</id><nome>paneplugin</nome></pane>" +
                "<menuitem><paneid>1</paneid><nr>1</nr><testo>Plugin</testo><operationid>1</operationid></menuitem>" +
                "<menuitem><paneid>1</paneid><nr>2</nr><parentnr>1</parentnr><testo>Figlio</testo></menuitem>" +
                "<operation><id>1</id><nome>opplugin</nome><tipo>COD</tipo></operation>" +
                "<codeoperation><operationid>1</operationid><label>labelplugin</label></codeoperation>" +
                "<operationparam><operationid>1</operationid><nr>1</nr><nome>p</nome><param>v</param></operationparam></menuds>");
            new BasicMenuExtenderFromDatasetFile { DsFilePath = l_file }.Append(l_menu, new WKSessionInfoBase());

            DataRow l_pane = l_menu.Tables[MenuInfo.TAB_PANE].Rows.Find(2);
            Assert.Equal("paneplugin", l_pane[MenuInfo.COL_NAME]);
            Assert.Equal("panehost", l_menu.Tables[MenuInfo.TAB_PANE].Rows.Find(1)[MenuInfo.COL_NAME]);
            DataRow[] l_items = l_pane.GetChildRows(MenuInfo.FK_MENUPANE);
            Assert.Equal(2, l_items.Length);
            DataRow l_top = Array.Find(l_items, r => (int)r[MenuInfo.COL_NR] == 1);
            Assert.Equal("Figlio", Assert.Single(l_top.GetChildRows(MenuInfo.FK_MENUITEMPARENT))[MenuInfo.COL_TEXT]);
            DataRow l_operation = l_top.GetParentRow(MenuInfo.FK_MENUITEMOPERATION);
            Assert.Equal("opplugin", l_operation[MenuInfo.COL_NAME]);
            Assert.Equal("labelplugin", Assert.Single(l_operation.GetChildRows(MenuInfo.FK_CODEOPERATION))[MenuInfo.COL_LABEL]);
            Assert.Equal("v", Assert.Single(l_operation.GetChildRows(MenuInfo.FK_OPERATIONPARAM))[MenuInfo.COL_PARAM]);
            Assert.Equal("labelhost", l_menu.Tables[MenuInfo.TAB_CODEOPERATION].Rows.Find(1)[MenuInfo.COL_LABEL]);
        }

        [Fact]
        public void PasswordHashAndPadlock()
        {
            var l_pwd = new Password("segreta");
            Assert.Equal("segreta", l_pwd.Text);
            l_pwd.IsEncrypted = true;
            l_pwd.Text = "segreta";
            Assert.Equal(Convert.ToBase64String(MD5.Create().ComputeHash(Encoding.ASCII.GetBytes("segreta"))), l_pwd.Text);
            Assert.Equal("segreta", l_pwd.CosmoText);

            var l_all = new KeyCollection();
            l_all.Add(new PACKey(PACKey.PAC_MENUST_Backup));
            l_all.Add(new PACKey(PACKey.PAC_MENUST_Teleassistenza));
            var l_user = new KeyCollection();
            l_user.Add(new PACKey("MENUST", "MENUST", "BACKUP", "", ""));
            var l_padlock = new Padlock(l_all, l_user);
            Assert.True(l_padlock.Unlock(PACKey.PAC_NULL));
            Assert.True(l_padlock.Unlock(PACKey.PAC_MENUST_Backup));
            Assert.False(l_padlock.Unlock(PACKey.PAC_MENUST_Teleassistenza));
            Assert.False(l_padlock.Unlock(PACKey.PAC_COMUNI_Fax));
        }

        [Fact]
        public void StudioEditOfTypePlaceOrAdvertisingIsAChange()
        {
            var l_studio = new Studio("ST01");
            l_studio.StudioType = 2;
            Assert.True(l_studio.Changed);
            l_studio.Reset();
            l_studio.Localita = "Milano";
            Assert.True(l_studio.Changed);
            l_studio.Reset();
            Assert.False(l_studio.Changed);
            l_studio.AdvEnabled = true;
            Assert.True(l_studio.Changed);
        }

        [Fact]
        public void TemplateClonesKeepTheirKind()
        {
            var l_model = new StrutturaModelloPratica.Modello { Id = 1, Nome = "Dichiarazione" };
            l_model.AddChild(new StrutturaModelloPratica.Attivita { Id = 10 });
            var l_struct = new StrutturaModelloPratica();
            l_struct.AddChild(l_model);
            var l_copy = (StrutturaModelloPratica.Modello)Assert.Single(Assert.IsType<StrutturaModelloPratica>(l_struct.Clone(false)).Modelli);
            Assert.Equal("Dichiarazione", l_copy.Nome);
            Assert.Empty(l_copy.Attivita);
            Assert.Single(l_model.Attivita);
            Assert.Single(((StrutturaModelloPratica.Modello)Assert.IsType<StrutturaModelloPratica>(l_struct.Clone(true)).Modelli[0]).Attivita);

            var l_operator = new TemplateOperator { Id = 3, IdStudio = "ST01", TemplateId = 1, ActivityId = 10, Operator = "rossi" };
            TemplateOperatorForStruct l_header = l_operator.CloneNoDetails();
            Assert.Equal(3, l_header.Id);
            Assert.Equal("ST01", l_header.IdStudio);
            Assert.Equal(1, l_header.TemplateId);
            Assert.Equal(10, l_header.ActivityId);
            Assert.Null(l_header.TaskId);
            Assert.Empty(l_header.Details);
        }

        [Fact]
        public void MailAndSmsMessagesAreValidated()
        {
            string l_error;
            var l_sms = new CommManagerSMSMessage();
            Assert.False(l_sms.Validate(out l_error));
            Assert.Equal("Lista Destinatari Vuota", l_error);
            var l_to = new SMSDestinationInfo();
            l_to.SMSAddressInfo.SMSNumber = "3331234567";
            l_sms.SMSDestinationInfo.Add(l_to);
            l_sms.SMSMessageContent.Body = "Testo";
            Assert.False(l_sms.Validate(out l_error));
            Assert.Contains("Mittente SMS", l_error);
            l_sms.SenderInfo.Studio.Sms = "Studio";
            Assert.True(l_sms.Validate(out l_error));

            var l_mail = new CommManagerMailMessage();
            var l_dest = new MailDestinationInfo();
            l_dest.ReceiverInfo.Company = "Rossi Srl";
            l_dest.MailAddressInfo.Street = "Via Roma";
            l_dest.MailAddressInfo.AddressNumber = "1";
            l_dest.MailAddressInfo.City = "Milano";
            l_dest.MailAddressInfo.StateOrProvince = "MI";
            l_dest.MailAddressInfo.ZipOrPostalCode = "20100";
            l_mail.MailDestinationInfo.Add(l_dest);
            SenderInfo l_from = l_mail.SenderInfo;
            l_from.FirstName = "Mario";
            l_from.LastName = "Bianchi";
            l_from.Street = "Via Verdi";
            l_from.AddressNumber = "2";
            l_from.City = "Roma";
            l_from.StateOrProvince = "RM";
            l_from.ZipOrPostalCode = "00100";
            l_mail.MailMessageContent.DocumentPath = Path.Combine(m_Dir, "lettera.pdf");
            Assert.False(l_mail.Validate(out l_error));
            Assert.Equal("Il Documento specificato non esiste.", l_error);
            Write("lettera.pdf", "%PDF");
            Assert.True(l_mail.Validate(out l_error));
            l_dest.ReceiverInfo.Company = new string('x', 45);
            Assert.False(l_mail.Validate(out l_error));
            Assert.Contains("44 caratteri", l_error);
        }

        [Fact]
        public void OperationsToAndFromXml()
        {
            var l_doc = new XmlDocument();
            var l_exe = new ExeOperation(3, "Calcolatrice", @"C:\bin\calc.exe");
            l_exe.AddParameter("modo", "string", "sci");
            XmlNode l_exeXml = l_exe.ToXml(l_doc);
            Assert.Equal("exec", l_exeXml.Name);
            Assert.Equal(@"C:\bin\calc.exe", l_exeXml.SelectSingleNode("pathname").InnerText);
            Assert.Equal("sci", l_exeXml.SelectSingleNode("param[@name='modo']").InnerText);
            IWKOperation l_wk = l_exe.ToWKOperation();
            Assert.Equal(WKOperationType.Exe, l_wk.WKOperationType);
            Assert.Equal("sci", l_wk.Parameters["MODO"].ParamValue);
            Assert.Equal(WKOperationType.Unknown, new DrillOperation("menu.xml").ToWKOperation().WKOperationType);

            var l_code = new CodeOperation(4, "Codice", "etichetta");
            l_code.AddParameter("p", "int", 5);
            XmlNode l_codeXml = l_code.ToXml(l_doc);
            Assert.Equal("etichetta", l_codeXml.SelectSingleNode("label").InnerText);
            Assert.Equal("etichetta", l_code.ToWKOperation().Name);
            OperationBase l_read = new CodeOperation().FromXml(l_codeXml);
            Assert.Equal(OperationType.Code, l_read.Type);
            Assert.Equal(l_codeXml.InnerXml, l_read.Description);
            Assert.Throws<NotSupportedException>(() => new ExeOperation().FromXml(l_exeXml));
        }

        [Fact]
        public void WorkingDaysCountAfternoonOnlyDays()
        {
            var l_cal = new Calendario { Anno = 2024 };
            var l_pomeriggio = new Calendario.ItemCalendarioGiornaliero { Giorno = new DateTime(2024, 3, 4), Tipo = Calendario.Orario.Pomeriggio };
            l_pomeriggio.PomeriggioInizio = new DateTime(2024, 3, 4, 14, 0, 0);
            l_pomeriggio.PomeriggioFine = new DateTime(2024, 3, 4, 18, 0, 0);
            var l_mattino = new Calendario.ItemCalendarioGiornaliero { Giorno = new DateTime(2024, 3, 5), Tipo = Calendario.Orario.Mattino };
            l_mattino.MattinoInizio = new DateTime(2024, 3, 5, 9, 0, 0);
            l_mattino.MattinoFine = new DateTime(2024, 3, 5, 12, 0, 0);
            l_cal.CalendarioGiornaliero.Add(l_pomeriggio);
            l_cal.CalendarioGiornaliero.Add(l_mattino);

            Calendario.WorkingTimeDays l_days = l_cal.GetWorkingDayCount(new DateTime(2024, 3, 4).Ticks, new DateTime(2024, 3, 5).Ticks);
            Assert.Equal(2, l_days.DayCount);
            Assert.Equal(240 + 180, l_days.MinuteCount);
        }

        [Fact]
        public void FinalizedDraftsReadFromXmlGiveTheirIds()
        {
            var l_bozza = new GenBozzeDefResultBozza { ResultRighi = new GenBozzeDefResultRighiBozza() };
            l_bozza.Id.Add(GenBozzeDefResultBozza.KEY_ID_BOZZAID, 12);
            var l_finalize = new FinalizeDraftResult();
            l_finalize.BozzaResultList.Add(l_bozza);
            var l_doc = new XmlDocument();
            XmlNode l_xml = l_finalize.ToXml(l_doc);

            var l_read = new FinalizeDraftResult();
            l_read.FillFromXml(l_xml);
            var l_result = new DraftGenerateAndFinalizeResult { FinalizeResult = l_read };
            Assert.Equal(new[] { 12 }, l_result.GetDraftIndexes().ToArray());
        }

        [Fact]
        public void MasterDataListExportsAndReadsBack()
        {
            var l_list = new MasterDataList();
            var l_societa = new MasterData { SubjectType = MasterData.LEGALSUBJECT, SubjectTypeDetail = "S", MnemonicCode = "C001",
                Denominazione = "Rossi", Denominazione2 = "e Figli srl", FiscalCode = "01234567890",
                DataInizioValidita = new DateTime(2020, 1, 1), DataFineValidita = new DateTime(2030, 12, 31) };
            var l_persona = new MasterData { SubjectType = MasterData.PHYSICALSUBJECT, SubjectTypeDetail = "P", MnemonicCode = "C002",
                Surname = "Bianchi", Name = "Anna", FiscalCode = "BNCNNA80A41H501U" };
            l_list.Add(l_societa);
            l_list.Add(l_persona);

            DataSet l_ds = l_list.GetDataSet();
            Assert.Equal(2, l_ds.Tables.Count);
            MasterData l_altri = (MasterData)new ArrayList(MasterDataList.CreateNewFromTable(l_ds.Tables[0]))[0];
            Assert.Equal("C001", l_altri.MnemonicCode);
            Assert.Equal("e Figli srl", l_altri.Denominazione2);
            Assert.Equal(new DateTime(2030, 12, 31), l_altri.DataFineValidita);
            MasterData l_fisica = (MasterData)new ArrayList(MasterDataList.CreateNewFromTable(l_ds.Tables[1]))[0];
            Assert.Equal("P", l_fisica.SubjectTypeDetail);
            Assert.Equal("Bianchi", l_fisica.Surname);
            Assert.Null(l_fisica.DataInizioValidita);
        }

        [Fact]
        public void PriceTierOutsideEveryRangeIsTheNearest()
        {
            var l_groups = new Prestazione.GroupClass();
            l_groups.Table.GroupTableApplication = Prestazione.GroupTableClass.ApplicationEnum.minmax;
            l_groups.Table.GroupTableType = Prestazione.TipoTariffaEnum.forfait;
            foreach (int l_tier in new[] { 1, 2, 3 })
            {
                var l_group = new Prestazione.AmountGroup(l_groups, Prestazione.AmountGroup.SpecializationEnum.standard);
                l_group.GroupId = l_tier;
                l_group.BoundValueFrom = l_tier * 100;
                l_group.BoundValueTo = l_tier * 100 + 50;
                l_group.ValueMin = l_tier * 10;
                l_group.ValueMax = l_tier * 20;
                l_groups.Add(l_group);
            }
            // 380 lies beyond the third tier (300-350), 20 below the first (100-150).
            Assert.Equal(30m, l_groups.CalcIntermediateValues(0, 380, 1).AmountMin);
            Assert.Equal(10m, l_groups.CalcIntermediateValues(0, 20, 1).AmountMin);
        }

        [Fact]
        public void ResultItemToXmlAndBack()
        {
            var l_item = new ResultItem();
            l_item.Key = "Controllo";
            l_item.Warnings.Add("Codice non trovato");
            l_item.Data["codici"] = new ArrayList { "A", "B" };
            // Written out as text and read back, as a stored report is.
            var l_doc = new XmlDocument();
            l_doc.LoadXml(l_item.GetXml(new XmlDocument()).OuterXml);
            XmlNode l_xml = l_doc.DocumentElement;
            XmlNodeList l_codes = l_xml.SelectNodes("Data/codici/*");
            Assert.Equal(2, l_codes.Count);
            Assert.Equal("B", l_codes[1].Attributes["value"].Value);

            ResultItem l_read = ResultItem.BuildFromXml(l_xml);
            Assert.Equal("Controllo", l_read.Key);
            Assert.Equal("Codice non trovato", Assert.Single(l_read.Warnings));
        }

        [Fact]
        public void TemplateActivitiesCompareTheirSubPracticeModel()
        {
            var l_compare = new TemplateReferenceTree.CompareTemplateActivity(new ProductLanguagesInfo());
            var l_fields = new List<TemplateReferenceTree.FieldFilterEnum> { TemplateReferenceTree.FieldFilterEnum.idmodellosubpratica };
            var l_a1 = new StrutturaModelloPratica.Attivita { Type = StrutturaModelloPratica.Attivita.ActivityTypeEnum.linkedpractice, LinkedTemplateId = 5 };
            var l_a2 = new StrutturaModelloPratica.Attivita { Type = StrutturaModelloPratica.Attivita.ActivityTypeEnum.linkedpractice, LinkedTemplateId = 6 };
            int l_slot = TemplateReferenceTree.CompareTemplateActivity.INDEX_idmodellosubpratica;
            Assert.Equal(TemplateReferenceTree.CompareBase.CompareResultValueEnum.different, l_compare.DoCompare(l_a1, l_a2, l_fields)[l_slot]);
            l_a2.LinkedTemplateId = 5;
            Assert.Equal(TemplateReferenceTree.CompareBase.CompareResultValueEnum.equal, l_compare.DoCompare(l_a1, l_a2, l_fields)[l_slot]);
        }

        [Fact]
        public void DocumentUpdateCheckedAndUncheckedRowsDiffer()
        {
            var l_yes = new Import.TableDocumentUpdate(null);
            var l_no = new Import.TableDocumentUpdate(null);
            l_yes.Rows.Add(Import.DOCUPD_OPERATION_RENAME, "nuovo.doc", "vecchio.doc", Import.TableDocumentUpdate.DOCUPD_CHECK_YES);
            l_no.Rows.Add(Import.DOCUPD_OPERATION_RENAME, "nuovo.doc", "vecchio.doc", Import.TableDocumentUpdate.DOCUPD_CHECK_NO);
            Assert.True(l_yes.CompareTable(l_no, false).IsDifferent());
        }

        [Fact]
        public void ImportPhaseTimesReadBackUnderAnAmPmCulture()
        {
            CultureInfo l_culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
                var l_fase = new ImportReport.Fase("Importazione");
                l_fase.TimeBegin = new DateTime(2011, 3, 25, 14, 5, 9, 123);
                l_fase.TimeEnd = new DateTime(2011, 3, 25, 14, 6, 10, 456);
                ImportReport.Fase l_read = ImportReport.Fase.BuildFromXml(l_fase.GetXml(new XmlDocument()));
                Assert.Equal(l_fase.TimeBegin, l_read.TimeBegin);
                Assert.Equal(l_fase.TimeEnd, l_read.TimeEnd);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = l_culture;
            }
        }

        [Fact]
        public void ParcellazioneDraftLineCarriesTheDraft()
        {
            var l_row = new RigoParcellazione(7, 15, new DateTime(2024, 3, 5), 10);
            var l_read = new RigoParcellazione(l_row.Export(null, null));
            Assert.Equal(15, l_read.BozzaNr);
            Assert.Equal(new DateTime(2024, 3, 5), l_read.BozzaData);
            Assert.Equal(10, l_read.IdRigoBozza);
        }

        [Fact]
        public void ParcellazioneRecordReadsBackThePracticeYearAndNumber()
        {
            var l_row = new RigoParcellazione();
            l_row.IdRigoBozza = 10;
            l_row.PracticeYrNr = new AnnoNr(1998, 42);
            var l_read = new RigoParcellazione(l_row.Export(null, null));
            Assert.Equal(10, l_read.IdRigoBozza);
            Assert.Equal(1998, l_read.PracticeYrNr.Anno);
            Assert.Equal(42, l_read.PracticeYrNr.Nr);

            // A line without a practice is written as zeros and read back without one.
            Assert.Null(new RigoParcellazione(new RigoParcellazione().Export(null, null)).PracticeYrNr);
        }
    }
}
