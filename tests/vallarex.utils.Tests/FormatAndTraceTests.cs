using System;
using Xunit;

namespace VALLAREX.Utils.Tests
{
    public class FormatAndTraceTests
    {
        public class Pratica
        {
            public string Cliente;
            public DateTime Data;
            public Pratica Origine;
        }

        [Fact]
        public void StringBuilder2FormatsMembersOfALinkedObjectAndANullWithANumberFormat()
        {
            Pratica pratica = new Pratica { Cliente = "Rossi", Data = new DateTime(2024, 1, 15) };
            pratica.Origine = pratica;

            string members = StringBuilder2.Format("{0:Members2}", pratica);

            Assert.StartsWith("{Pratica: {Fields: {Cliente='Rossi'}, {Data='{DateTime: ", members);
            Assert.Contains("{Year='2024'}", members);
            Assert.EndsWith("{Origine='" + typeof(Pratica).FullName + "'}}", members);
            Assert.Equal("Importo: ", StringBuilder2.Format("Importo: {0:N2}", new object[] { null }));
        }
    }
}
