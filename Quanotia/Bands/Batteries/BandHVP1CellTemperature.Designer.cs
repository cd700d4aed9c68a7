#pragma warning disable 1591
namespace Quanotia.Bands.Batteries {
    
    
    /// <summary>
    ///CRH-1C:[0x1422]Battery hv info1 cell temperature
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandHVP1CellTemperature : DataBackedBand {
        
        public BandHVP1CellTemperature() : 
                base(BandForge.GetMetadataFor<global::Quanotia.Bands.Batteries.BandHVP1CellTemperature>(), false) {
        }
        
        public BandHVP1CellTemperature(byte[] bytes) : 
                base(bytes, BandForge.GetMetadataFor<global::Quanotia.Bands.Batteries.BandHVP1CellTemperature>()) {
        }
        
        public BandHVP1CellTemperature(string encodedBytes) : 
                base(encodedBytes, BandForge.GetMetadataFor<global::Quanotia.Bands.Batteries.BandHVP1CellTemperature>()) {
        }
        
        /// <summary>
        ///[0x0] Temperature of Cell Number 000
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber000 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(0, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0x2] Temperature of Cell Number 001
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber001 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(2, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0x4] Temperature of Cell Number 002
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber002 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(4, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0x6] Temperature of Cell Number 003
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber003 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(6, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0x8] Temperature of Cell Number 004
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber004 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(8, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0xA] Temperature of Cell Number 005
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber005 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(10, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0xC] Temperature of Cell Number 006
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber006 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(12, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0xE] Temperature of Cell Number 007
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber007 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(14, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0x10] Temperature of Cell Number 008
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber008 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(16, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0x12] Temperature of Cell Number 009
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber009 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(18, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0x14] Temperature of Cell Number 010
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber010 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(20, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0x16] Temperature of Cell Number 011
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber011 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(22, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0x18] Temperature of Cell Number 012
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber012 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(24, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0x1A] Temperature of Cell Number 013
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber013 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(26, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0x1C] Temperature of Cell Number 014
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber014 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(28, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0x1E] Temperature of Cell Number 015
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber015 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(30, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0x20] Temperature of Cell Number 016
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber016 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(32, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0x22] Temperature of Cell Number 017
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber017 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(34, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0x24] Temperature of Cell Number 018
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber018 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(36, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0x26] Temperature of Cell Number 019
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber019 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(38, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0x28] Temperature of Cell Number 020
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber020 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(40, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0x2A] Temperature of Cell Number 021
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber021 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(42, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0x2C] Temperature of Cell Number 022
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber022 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(44, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0x2E] Temperature of Cell Number 023
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber023 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(46, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0x30] Temperature of Cell Number 024
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber024 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(48, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0x32] Temperature of Cell Number 025
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber025 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(50, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0x34] Temperature of Cell Number 026
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber026 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(52, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0x36] Temperature of Cell Number 027
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber027 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(54, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0x38] Temperature of Cell Number 028
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber028 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(56, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0x3A] Temperature of Cell Number 029
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber029 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(58, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0x3C] Temperature of Cell Number 030
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber030 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(60, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0x3E] Temperature of Cell Number 031
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber031 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(62, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0x40] Temperature of Cell Number 032
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber032 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(64, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0x42] Temperature of Cell Number 033
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber033 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(66, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0x44] Temperature of Cell Number 034
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber034 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(68, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0x46] Temperature of Cell Number 035
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber035 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(70, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0x48] Temperature of Cell Number 036
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber036 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(72, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0x4A] Temperature of Cell Number 037
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber037 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(74, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0x4C] Temperature of Cell Number 038
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber038 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(76, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0x4E] Temperature of Cell Number 039
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber039 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(78, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0x50] Temperature of Cell Number 040
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber040 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(80, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0x52] Temperature of Cell Number 041
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber041 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(82, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0x54] Temperature of Cell Number 042
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber042 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(84, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0x56] Temperature of Cell Number 043
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber043 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(86, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0x58] Temperature of Cell Number 044
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber044 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(88, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0x5A] Temperature of Cell Number 045
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber045 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(90, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0x5C] Temperature of Cell Number 046
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber046 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(92, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0x5E] Temperature of Cell Number 047
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber047 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(94, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0x60] Temperature of Cell Number 048
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber048 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(96, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0x62] Temperature of Cell Number 049
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber049 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(98, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0x64] Temperature of Cell Number 050
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber050 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(100, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0x66] Temperature of Cell Number 051
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber051 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(102, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0x68] Temperature of Cell Number 052
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber052 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(104, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0x6A] Temperature of Cell Number 053
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber053 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(106, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0x6C] Temperature of Cell Number 054
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber054 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(108, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0x6E] Temperature of Cell Number 055
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber055 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(110, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0x70] Temperature of Cell Number 056
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber056 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(112, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0x72] Temperature of Cell Number 057
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber057 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(114, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0x74] Temperature of Cell Number 058
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber058 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(116, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0x76] Temperature of Cell Number 059
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber059 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(118, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0x78] Temperature of Cell Number 060
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber060 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(120, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0x7A] Temperature of Cell Number 061
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber061 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(122, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0x7C] Temperature of Cell Number 062
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber062 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(124, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0x7E] Temperature of Cell Number 063
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber063 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(126, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0x80] Temperature of Cell Number 064
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber064 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(128, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0x82] Temperature of Cell Number 065
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber065 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(130, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0x84] Temperature of Cell Number 066
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber066 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(132, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0x86] Temperature of Cell Number 067
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber067 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(134, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0x88] Temperature of Cell Number 068
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber068 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(136, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0x8A] Temperature of Cell Number 069
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber069 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(138, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0x8C] Temperature of Cell Number 070
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber070 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(140, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0x8E] Temperature of Cell Number 071
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber071 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(142, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0x90] Temperature of Cell Number 072
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber072 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(144, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0x92] Temperature of Cell Number 073
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber073 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(146, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0x94] Temperature of Cell Number 074
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber074 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(148, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0x96] Temperature of Cell Number 075
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber075 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(150, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0x98] Temperature of Cell Number 076
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber076 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(152, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0x9A] Temperature of Cell Number 077
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber077 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(154, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0x9C] Temperature of Cell Number 078
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber078 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(156, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0x9E] Temperature of Cell Number 079
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber079 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(158, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0xA0] Temperature of Cell Number 080
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber080 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(160, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0xA2] Temperature of Cell Number 081
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber081 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(162, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0xA4] Temperature of Cell Number 082
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber082 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(164, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0xA6] Temperature of Cell Number 083
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber083 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(166, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0xA8] Temperature of Cell Number 084
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber084 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(168, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0xAA] Temperature of Cell Number 085
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber085 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(170, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0xAC] Temperature of Cell Number 086
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber086 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(172, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0xAE] Temperature of Cell Number 087
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber087 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(174, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0xB0] Temperature of Cell Number 088
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber088 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(176, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0xB2] Temperature of Cell Number 089
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber089 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(178, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0xB4] Temperature of Cell Number 090
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber090 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(180, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0xB6] Temperature of Cell Number 091
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber091 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(182, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0xB8] Temperature of Cell Number 092
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber092 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(184, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0xBA] Temperature of Cell Number 093
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber093 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(186, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0xBC] Temperature of Cell Number 094
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber094 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(188, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0xBE] Temperature of Cell Number 095
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber095 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(190, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0xC0] Temperature of Cell Number 096
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber096 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(192, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0xC2] Temperature of Cell Number 097
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber097 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(194, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0xC4] Temperature of Cell Number 098
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber098 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(196, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0xC6] Temperature of Cell Number 099
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber099 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(198, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0xC8] Temperature of Cell Number 100
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber100 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(200, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0xCA] Temperature of Cell Number 101
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber101 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(202, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0xCC] Temperature of Cell Number 102
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber102 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(204, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0xCE] Temperature of Cell Number 103
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber103 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(206, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0xD0] Temperature of Cell Number 104
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber104 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(208, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0xD2] Temperature of Cell Number 105
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber105 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(210, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0xD4] Temperature of Cell Number 106
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber106 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(212, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0xD6] Temperature of Cell Number 107
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber107 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(214, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0xD8] Temperature of Cell Number 108
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber108 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(216, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0xDA] Temperature of Cell Number 109
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber109 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(218, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0xDC] Temperature of Cell Number 110
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber110 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(220, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0xDE] Temperature of Cell Number 111
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber111 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(222, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0xE0] Temperature of Cell Number 112
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber112 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(224, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0xE2] Temperature of Cell Number 113
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber113 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(226, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0xE4] Temperature of Cell Number 114
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber114 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(228, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0xE6] Temperature of Cell Number 115
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber115 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(230, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0xE8] Temperature of Cell Number 116
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber116 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(232, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0xEA] Temperature of Cell Number 117
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber117 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(234, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0xEC] Temperature of Cell Number 118
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber118 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(236, global::Quanotia.Units.Celsius.Deci);
            }
        }
        
        /// <summary>
        ///[0xEE] Temperature of Cell Number 119
        /// </summary>
        public global::Quanotia.Units.Celsius TemperatureOfCellNumber119 {
            get {
                return this.GetS16<global::Quanotia.Units.Celsius>(238, global::Quanotia.Units.Celsius.Deci);
            }
        }
    }
}
#pragma warning restore 1591
