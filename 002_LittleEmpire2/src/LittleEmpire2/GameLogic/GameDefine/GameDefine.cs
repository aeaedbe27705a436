/*
 * String constants: a platform path segment, a remote FTP root, and the names of three checksum
 * files and one formation file.
 */
using UnityEngine;

namespace LittleEmpire2.GameLogic.GameDefine
{
    public class GameDefine
    {
        public const string URL_GAME_PLATFORM_UPDATE = "checksum/";
        public const string URL_GAME_FTP_ROOT = "ftp://203.0.113.200/";
        public const string URL_GAME_FTP_BASE_CHECKSUM_FILE = "basechecksum.txt";
        public const string URL_GAME_FTP_BUILD_CHECKSUM_FILE = "buildchecksum.txt";
        public const string URL_GAME_FTP_BATTLE_CHECKSUM_FILE = "battlechecksum.txt";
        public const string URL_GAME_FTP_FOMATION1_FILE = "formantion1.txt";
    }
}
