using Quanotia.Units;

namespace Quanotia.Bands.Batteries
{
    /// <summary>
    /// MSM signalling for HVP1 single cell.<br />
    /// The signalling on single-cell basis for HVP1 battery
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandHVP1CellVoltage : DataBackedBand
    {
        /// <summary>
        /// Initialises a band to be created or updated
        /// </summary>
        public BandHVP1CellVoltage() : base(BandForge.GetMetadataFor<BandHVP1CellVoltage>(), false) { }

        /// <summary>
        /// Initialises a band from a specified source (which may be updated)
        /// </summary>
        public BandHVP1CellVoltage(byte[] bytes) : base(bytes, BandForge.GetMetadataFor<BandHVP1CellVoltage>()) { }

        /// <summary>
        /// Initialises a band from an encoded string source (which may be updated)
        /// </summary>
        public BandHVP1CellVoltage(string encodedBytes) : base(encodedBytes, BandForge.GetMetadataFor<BandHVP1CellVoltage>()) { }

        /// <summary>
        /// Voltage of Cell Number 000
        /// </summary>
        public Volt VoltageOfCellNumber000
        {
            get => GetU16<Volt>(0, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 001
        /// </summary>
        public Volt VoltageOfCellNumber001
        {
            get => GetU16<Volt>(2, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 002
        /// </summary>
        public Volt VoltageOfCellNumber002
        {
            get => GetU16<Volt>(4, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 003
        /// </summary>
        public Volt VoltageOfCellNumber003
        {
            get => GetU16<Volt>(6, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 004
        /// </summary>
        public Volt VoltageOfCellNumber004
        {
            get => GetU16<Volt>(8, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 005
        /// </summary>
        public Volt VoltageOfCellNumber005
        {
            get => GetU16<Volt>(10, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 006
        /// </summary>
        public Volt VoltageOfCellNumber006
        {
            get => GetU16<Volt>(12, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 007
        /// </summary>
        public Volt VoltageOfCellNumber007
        {
            get => GetU16<Volt>(14, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 008
        /// </summary>
        public Volt VoltageOfCellNumber008
        {
            get => GetU16<Volt>(16, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 009
        /// </summary>
        public Volt VoltageOfCellNumber009
        {
            get => GetU16<Volt>(18, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 010
        /// </summary>
        public Volt VoltageOfCellNumber010
        {
            get => GetU16<Volt>(20, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 011
        /// </summary>
        public Volt VoltageOfCellNumber011
        {
            get => GetU16<Volt>(22, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 012
        /// </summary>
        public Volt VoltageOfCellNumber012
        {
            get => GetU16<Volt>(24, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 013
        /// </summary>
        public Volt VoltageOfCellNumber013
        {
            get => GetU16<Volt>(26, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 014
        /// </summary>
        public Volt VoltageOfCellNumber014
        {
            get => GetU16<Volt>(28, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 015
        /// </summary>
        public Volt VoltageOfCellNumber015
        {
            get => GetU16<Volt>(30, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 016
        /// </summary>
        public Volt VoltageOfCellNumber016
        {
            get => GetU16<Volt>(32, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 017
        /// </summary>
        public Volt VoltageOfCellNumber017
        {
            get => GetU16<Volt>(34, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 018
        /// </summary>
        public Volt VoltageOfCellNumber018
        {
            get => GetU16<Volt>(36, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 019
        /// </summary>
        public Volt VoltageOfCellNumber019
        {
            get => GetU16<Volt>(38, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 020
        /// </summary>
        public Volt VoltageOfCellNumber020
        {
            get => GetU16<Volt>(40, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 021
        /// </summary>
        public Volt VoltageOfCellNumber021
        {
            get => GetU16<Volt>(42, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 022
        /// </summary>
        public Volt VoltageOfCellNumber022
        {
            get => GetU16<Volt>(44, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 023
        /// </summary>
        public Volt VoltageOfCellNumber023
        {
            get => GetU16<Volt>(46, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 024
        /// </summary>
        public Volt VoltageOfCellNumber024
        {
            get => GetU16<Volt>(48, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 025
        /// </summary>
        public Volt VoltageOfCellNumber025
        {
            get => GetU16<Volt>(50, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 026
        /// </summary>
        public Volt VoltageOfCellNumber026
        {
            get => GetU16<Volt>(52, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 027
        /// </summary>
        public Volt VoltageOfCellNumber027
        {
            get => GetU16<Volt>(54, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 028
        /// </summary>
        public Volt VoltageOfCellNumber028
        {
            get => GetU16<Volt>(56, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 029
        /// </summary>
        public Volt VoltageOfCellNumber029
        {
            get => GetU16<Volt>(58, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 030
        /// </summary>
        public Volt VoltageOfCellNumber030
        {
            get => GetU16<Volt>(60, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 031
        /// </summary>
        public Volt VoltageOfCellNumber031
        {
            get => GetU16<Volt>(62, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 032
        /// </summary>
        public Volt VoltageOfCellNumber032
        {
            get => GetU16<Volt>(64, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 033
        /// </summary>
        public Volt VoltageOfCellNumber033
        {
            get => GetU16<Volt>(66, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 034
        /// </summary>
        public Volt VoltageOfCellNumber034
        {
            get => GetU16<Volt>(68, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 035
        /// </summary>
        public Volt VoltageOfCellNumber035
        {
            get => GetU16<Volt>(70, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 036
        /// </summary>
        public Volt VoltageOfCellNumber036
        {
            get => GetU16<Volt>(72, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 037
        /// </summary>
        public Volt VoltageOfCellNumber037
        {
            get => GetU16<Volt>(74, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 038
        /// </summary>
        public Volt VoltageOfCellNumber038
        {
            get => GetU16<Volt>(76, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 039
        /// </summary>
        public Volt VoltageOfCellNumber039
        {
            get => GetU16<Volt>(78, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 040
        /// </summary>
        public Volt VoltageOfCellNumber040
        {
            get => GetU16<Volt>(80, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 041
        /// </summary>
        public Volt VoltageOfCellNumber041
        {
            get => GetU16<Volt>(82, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 042
        /// </summary>
        public Volt VoltageOfCellNumber042
        {
            get => GetU16<Volt>(84, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 043
        /// </summary>
        public Volt VoltageOfCellNumber043
        {
            get => GetU16<Volt>(86, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 044
        /// </summary>
        public Volt VoltageOfCellNumber044
        {
            get => GetU16<Volt>(88, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 045
        /// </summary>
        public Volt VoltageOfCellNumber045
        {
            get => GetU16<Volt>(90, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 046
        /// </summary>
        public Volt VoltageOfCellNumber046
        {
            get => GetU16<Volt>(92, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 047
        /// </summary>
        public Volt VoltageOfCellNumber047
        {
            get => GetU16<Volt>(94, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 048
        /// </summary>
        public Volt VoltageOfCellNumber048
        {
            get => GetU16<Volt>(96, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 049
        /// </summary>
        public Volt VoltageOfCellNumber049
        {
            get => GetU16<Volt>(98, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 050
        /// </summary>
        public Volt VoltageOfCellNumber050
        {
            get => GetU16<Volt>(100, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 051
        /// </summary>
        public Volt VoltageOfCellNumber051
        {
            get => GetU16<Volt>(102, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 052
        /// </summary>
        public Volt VoltageOfCellNumber052
        {
            get => GetU16<Volt>(104, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 053
        /// </summary>
        public Volt VoltageOfCellNumber053
        {
            get => GetU16<Volt>(106, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 054
        /// </summary>
        public Volt VoltageOfCellNumber054
        {
            get => GetU16<Volt>(108, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 055
        /// </summary>
        public Volt VoltageOfCellNumber055
        {
            get => GetU16<Volt>(110, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 056
        /// </summary>
        public Volt VoltageOfCellNumber056
        {
            get => GetU16<Volt>(112, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 057
        /// </summary>
        public Volt VoltageOfCellNumber057
        {
            get => GetU16<Volt>(114, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 058
        /// </summary>
        public Volt VoltageOfCellNumber058
        {
            get => GetU16<Volt>(116, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 059
        /// </summary>
        public Volt VoltageOfCellNumber059
        {
            get => GetU16<Volt>(118, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 060
        /// </summary>
        public Volt VoltageOfCellNumber060
        {
            get => GetU16<Volt>(120, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 061
        /// </summary>
        public Volt VoltageOfCellNumber061
        {
            get => GetU16<Volt>(122, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 062
        /// </summary>
        public Volt VoltageOfCellNumber062
        {
            get => GetU16<Volt>(124, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 063
        /// </summary>
        public Volt VoltageOfCellNumber063
        {
            get => GetU16<Volt>(126, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 064
        /// </summary>
        public Volt VoltageOfCellNumber064
        {
            get => GetU16<Volt>(128, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 065
        /// </summary>
        public Volt VoltageOfCellNumber065
        {
            get => GetU16<Volt>(130, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 066
        /// </summary>
        public Volt VoltageOfCellNumber066
        {
            get => GetU16<Volt>(132, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 067
        /// </summary>
        public Volt VoltageOfCellNumber067
        {
            get => GetU16<Volt>(134, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 068
        /// </summary>
        public Volt VoltageOfCellNumber068
        {
            get => GetU16<Volt>(136, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 069
        /// </summary>
        public Volt VoltageOfCellNumber069
        {
            get => GetU16<Volt>(138, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 070
        /// </summary>
        public Volt VoltageOfCellNumber070
        {
            get => GetU16<Volt>(140, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 071
        /// </summary>
        public Volt VoltageOfCellNumber071
        {
            get => GetU16<Volt>(142, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 072
        /// </summary>
        public Volt VoltageOfCellNumber072
        {
            get => GetU16<Volt>(144, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 073
        /// </summary>
        public Volt VoltageOfCellNumber073
        {
            get => GetU16<Volt>(146, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 074
        /// </summary>
        public Volt VoltageOfCellNumber074
        {
            get => GetU16<Volt>(148, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 075
        /// </summary>
        public Volt VoltageOfCellNumber075
        {
            get => GetU16<Volt>(150, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 076
        /// </summary>
        public Volt VoltageOfCellNumber076
        {
            get => GetU16<Volt>(152, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 077
        /// </summary>
        public Volt VoltageOfCellNumber077
        {
            get => GetU16<Volt>(154, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 078
        /// </summary>
        public Volt VoltageOfCellNumber078
        {
            get => GetU16<Volt>(156, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 079
        /// </summary>
        public Volt VoltageOfCellNumber079
        {
            get => GetU16<Volt>(158, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 080
        /// </summary>
        public Volt VoltageOfCellNumber080
        {
            get => GetU16<Volt>(160, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 081
        /// </summary>
        public Volt VoltageOfCellNumber081
        {
            get => GetU16<Volt>(162, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 082
        /// </summary>
        public Volt VoltageOfCellNumber082
        {
            get => GetU16<Volt>(164, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 083
        /// </summary>
        public Volt VoltageOfCellNumber083
        {
            get => GetU16<Volt>(166, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 084
        /// </summary>
        public Volt VoltageOfCellNumber084
        {
            get => GetU16<Volt>(168, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 085
        /// </summary>
        public Volt VoltageOfCellNumber085
        {
            get => GetU16<Volt>(170, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 086
        /// </summary>
        public Volt VoltageOfCellNumber086
        {
            get => GetU16<Volt>(172, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 087
        /// </summary>
        public Volt VoltageOfCellNumber087
        {
            get => GetU16<Volt>(174, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 088
        /// </summary>
        public Volt VoltageOfCellNumber088
        {
            get => GetU16<Volt>(176, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 089
        /// </summary>
        public Volt VoltageOfCellNumber089
        {
            get => GetU16<Volt>(178, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 090
        /// </summary>
        public Volt VoltageOfCellNumber090
        {
            get => GetU16<Volt>(180, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 091
        /// </summary>
        public Volt VoltageOfCellNumber091
        {
            get => GetU16<Volt>(182, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 092
        /// </summary>
        public Volt VoltageOfCellNumber092
        {
            get => GetU16<Volt>(184, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 093
        /// </summary>
        public Volt VoltageOfCellNumber093
        {
            get => GetU16<Volt>(186, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 094
        /// </summary>
        public Volt VoltageOfCellNumber094
        {
            get => GetU16<Volt>(188, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 095
        /// </summary>
        public Volt VoltageOfCellNumber095
        {
            get => GetU16<Volt>(190, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 096
        /// </summary>
        public Volt VoltageOfCellNumber096
        {
            get => GetU16<Volt>(192, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 097
        /// </summary>
        public Volt VoltageOfCellNumber097
        {
            get => GetU16<Volt>(194, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 098
        /// </summary>
        public Volt VoltageOfCellNumber098
        {
            get => GetU16<Volt>(196, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 099
        /// </summary>
        public Volt VoltageOfCellNumber099
        {
            get => GetU16<Volt>(198, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 100
        /// </summary>
        public Volt VoltageOfCellNumber100
        {
            get => GetU16<Volt>(200, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 101
        /// </summary>
        public Volt VoltageOfCellNumber101
        {
            get => GetU16<Volt>(202, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 102
        /// </summary>
        public Volt VoltageOfCellNumber102
        {
            get => GetU16<Volt>(204, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 103
        /// </summary>
        public Volt VoltageOfCellNumber103
        {
            get => GetU16<Volt>(206, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 104
        /// </summary>
        public Volt VoltageOfCellNumber104
        {
            get => GetU16<Volt>(208, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 105
        /// </summary>
        public Volt VoltageOfCellNumber105
        {
            get => GetU16<Volt>(210, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 106
        /// </summary>
        public Volt VoltageOfCellNumber106
        {
            get => GetU16<Volt>(212, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 107
        /// </summary>
        public Volt VoltageOfCellNumber107
        {
            get => GetU16<Volt>(214, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 108
        /// </summary>
        public Volt VoltageOfCellNumber108
        {
            get => GetU16<Volt>(216, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 109
        /// </summary>
        public Volt VoltageOfCellNumber109
        {
            get => GetU16<Volt>(218, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 110
        /// </summary>
        public Volt VoltageOfCellNumber110
        {
            get => GetU16<Volt>(220, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 111
        /// </summary>
        public Volt VoltageOfCellNumber111
        {
            get => GetU16<Volt>(222, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 112
        /// </summary>
        public Volt VoltageOfCellNumber112
        {
            get => GetU16<Volt>(224, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 113
        /// </summary>
        public Volt VoltageOfCellNumber113
        {
            get => GetU16<Volt>(226, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 114
        /// </summary>
        public Volt VoltageOfCellNumber114
        {
            get => GetU16<Volt>(228, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 115
        /// </summary>
        public Volt VoltageOfCellNumber115
        {
            get => GetU16<Volt>(230, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 116
        /// </summary>
        public Volt VoltageOfCellNumber116
        {
            get => GetU16<Volt>(232, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 117
        /// </summary>
        public Volt VoltageOfCellNumber117
        {
            get => GetU16<Volt>(234, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 118
        /// </summary>
        public Volt VoltageOfCellNumber118
        {
            get => GetU16<Volt>(236, Volt.Milli);
        }
        /// <summary>
        /// Voltage of Cell Number 119
        /// </summary>
        public Volt VoltageOfCellNumber119
        {
            get => GetU16<Volt>(238, Volt.Milli);
        }
    }

}
