/*
 * Holds shared static constants: a base address in CdnUrl, file extension strings, MIME type
 * strings, and numeric quality sizes paired with string suffixes. Every member is a public static
 * field read through the class name. None is readonly, so any code can reassign them at run time.
 */
using System;
using System.Web;

public class DT_Common
{
    /// <summary>
    /// The constructor does nothing; since every member is static, an instance carries no state.
    /// </summary>
    public DT_Common() { }

    #region Const

    /// <summary>
    /// Ends with a slash, so a relative file path can be appended directly.
    /// </summary>
    public static string CdnUrl = "http://cdn.adsapp.example/";

    #region File Extension

    /// <summary>
    /// Extensions are stored lower-case and without a leading dot, so any comparison against them
    /// needs that same form.
    /// </summary>
    public static string fe_jpg = "jpg";
    public static string fe_gif = "gif";
    public static string fe_png = "png";
    public static string fe_bmp = "bmp";
    public static string fe_tif = "tif";

    public static string fe_flv = "flv";
    public static string fe_wmv = "wmv";
    public static string fe_swf = "swf";
    public static string fe_pdf = "pdf";
    public static string fe_txt = "txt";

    public static string fe_doc = "doc";
    public static string fe_docx = "docx";
    public static string fe_xls = "xls";
    public static string fe_xlsx = "xlsx";
    public static string fe_pps = "pps";
    public static string fe_ppsx = "ppsx";
    public static string fe_ppt = "ppt";
    public static string fe_pptx = "pptx";
    public static string fe_mdb = "mdb";
    /// <summary>
    /// The field named fe_mdbx holds "accdb", the extension that ft_accdb below describes.
    /// </summary>
    public static string fe_mdbx = "accdb";

    public static string fe_zip = "zip";
    public static string fe_rar = "rar";
    public static string fe_js = "js";
    public static string fe_mp3 = "mp3";
    public static string fe_mp4 = "mp4";

    #endregion

    #region File Type

    /// <summary>
    /// Some formats have more than one type string, for example ft_jpg and ft_jpeg, ft_png and
    /// ft_xpng, the two zip entries and the three rar entries. ft_ppt and ft_pps share one value,
    /// as do ft_mdb and ft_accdb.
    /// </summary>
    public static string ft_jpg = "image/jpeg";
    public static string ft_jpeg = "image/pjpeg";
    public static string ft_gif = "image/gif";
    public static string ft_png = "image/png";
    public static string ft_xpng = "image/x-png";
    public static string ft_bmp = "image/bmp";
    public static string ft_tiff = "image/tiff";

    public static string ft_wmv = "video/x-ms-wmv";
    public static string ft_flv = "flv-application/octet-stream";
    public static string ft_flv2 = "video/x-flv";
    public static string ft_swf = "application/x-shockwave-flash";
    public static string ft_pdf = "application/pdf";
    public static string ft_txt = "text/plain";

    public static string ft_doc = "application/msword";
    public static string ft_docx = "application/vnd.openxmlformats-officedocument.wordprocessingml.document";
    public static string ft_xls = "application/vnd.ms-excel";
    public static string ft_xlsx = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
    public static string ft_ppt = "application/vnd.ms-powerpoint";
    public static string ft_pptx = "application/vnd.openxmlformats-officedocument.presentationml.presentation";
    public static string ft_pps = "application/vnd.ms-powerpoint";
    public static string ft_ppsx = "application/vnd.openxmlformats-officedocument.presentationml.slideshow";
    public static string ft_mdb = "application/msaccess";
    public static string ft_accdb = "application/msaccess";

    public static string ft_zip = "application/zip";
    public static string ft_zip2 = "application/x-zip-compressed";
    public static string ft_rar = "application/x-rar-compressed";
    public static string ft_rar2 = "application/force-download";
    public static string ft_rar3 = "application/octet-stream";

    public static string ft_mp3 = "audio/mpeg";
    public static string ft_mp4 = "video/mp4";

    #endregion

    #region Quailty
    /// <summary>
    /// Each is_ size has a matching isp_ string made of a hyphen and the same number. For example,
    /// is_300 = 300 pairs with isp_300 = "-300", and is_Custom = 1920 pairs with isp_Custom =
    /// "-1920". Changing one without the other breaks that pairing.
    /// </summary>
    public static short is_100 = 100;
    public static short is_200 = 200;
    public static short is_300 = 300;
    public static short is_400 = 400;
    public static short is_500 = 500;
    public static short is_600 = 600;
    public static short is_700 = 700;
    public static short is_800 = 800;
    public static short is_900 = 900;
    public static short is_1000 = 1000;
    public static short is_Custom = 1920;

    public static string isp_100 = "-100";
    public static string isp_200 = "-200";
    public static string isp_300 = "-300";
    public static string isp_400 = "-400";
    public static string isp_500 = "-500";
    public static string isp_600 = "-600";
    public static string isp_700 = "-700";
    public static string isp_800 = "-800";
    public static string isp_900 = "-900";
    public static string isp_1000 = "-1000";
    public static string isp_Custom = "-1920";
    #endregion

    #endregion
}
