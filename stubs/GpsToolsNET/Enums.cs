// Stand-in for the GpsToolsNET library (not available): the datum, grid and distance-method
// enums. Datum and Grid use TorvoMex's codes (its list position + 1, 001_TorvoMex Form1_Load).
namespace GpsToolsNET
{
    public enum Datum
    {
        WGS_84 = 1,
        ETRS_89,
        OSGB_36,
        CH_1903_PLUS,
        RT_90,
        IRELAND_65,
        FINLAND_HAYFORD,
        LUREF,
        WGS_72,
        AGD_84,
        GDA_94,
        MGI,
        NZGD_49,
        NZGD_2000,
        NTF,
        BD_72,
        ED_50,
        DHDN_RAUENBERG,
        NAD_83,
        NAD_27_US_ALASKA,
        NAD_27_US_EAST,
        NAD_27_US_CONUS,
        NAD_27_US_WEST,
        AMERSFOORT,
        ROME_40,
        NGO_48,
        ED_50_DENMARK
    }

    public enum Grid
    {
        UTM_NORTH = 1,
        UTM_SOUTH,
        BRITISH_GRID,
        IRISH_GRID,
        IRISH_GRID_ITM,
        SWEDISH_GRID,
        SWISS_GRID,
        SWISS_GRID_LV95,
        FINNISH_GRID_ZONE_1,
        FINNISH_GRID_ZONE_2,
        FINNISH_GRID_ZONE_3,
        FINNISH_GRID_ZONE_4,
        UTM_ETRS_89,
        LUXEMBOURG_GRID,
        UTM_AMG_84,
        UTM_MGA_94,
        AUSTRIAN_GRID_M28,
        AUSTRIAN_GRID_M31,
        AUSTRIAN_GRID_M34,
        NZTM,
        NZMG,
        BELGIUM_GRID,
        FRENCH_GRID_ZONE_1,
        FRENCH_GRID_ZONE_2,
        FRENCH_GRID_ZONE_3,
        FRENCH_GRID_ZONE_4,
        FRENCH_GRID_RGF_93,
        UTM_ED_50,
        DHDN,
        SPCS_27,
        SPCS_83,
        UTM_NAD_27,
        UTM_NAD_83,
        DUTCH_GRID,
        ITALIAN_GRID_ZONE_1,
        ITALIAN_GRID_ZONE_2,
        NORWEGIAN_GRID_ZONE_1,
        NORWEGIAN_GRID_ZONE_2,
        NORWEGIAN_GRID_ZONE_3,
        NORWEGIAN_GRID_ZONE_4,
        NORWEGIAN_GRID_ZONE_5,
        NORWEGIAN_GRID_ZONE_6,
        NORWEGIAN_GRID_ZONE_7,
        NORWEGIAN_GRID_ZONE_8,
        FRENCH_GRID_ZONE_2_ETENDU,
        FRENCH_GRID_GRAND_CHAMP,
        UTM_ED_50_DENMARK,
        SYSTEM_34,
        SYSTEM_45,
        SWEDEN_LINKOPING,

        // Not one of TorvoMex's codes: Web/spherical Mercator metres (used for area maths).
        Mercator_Spherical_Meters = 100
    }

    public enum DistanceMethod
    {
        Vincenty = 1
    }
}
