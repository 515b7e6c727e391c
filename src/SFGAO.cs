/*
 * Shell item attribute bits, requested by mask through IShellItem.GetAttributes. The uint base is
 * needed to hold HASSUBFOLDER's top bit.
 */
namespace MigemizeWindows {
    using System;
    
    
    [Flags()]
    public enum SFGAO : uint {
        
        CANCOPY = 1,
        
        CANMOVE = 2,
        
        CANLINK = 4,
        
        STORAGE = 8,
        
        CANRENAME = 16,
        
        CANDELETE = 32,
        
        HASPROPSHEET = 64,
        
        DROPTARGET = 256,
        
        /// <summary>
        /// The sum of the capability bits: 1+2+4+16+32+64+256 = 375, which skips STORAGE (8).
        /// </summary>
        CAPABILITYMASK = 375,
        
        ENCRYPTED = 8192,
        
        ISSLOW = 16384,
        
        GHOSTED = 32768,
        
        LINK = 65536,
        
        SHARE = 131072,
        
        READONLY = 262144,
        
        HIDDEN = 524288,
        
        /// <summary>
        /// Covers ISSLOW through HIDDEN but not ENCRYPTED: 16384+32768+65536+131072+262144+524288 =
        /// 1032192.
        /// </summary>
        DISPLAYATTRMASK = 1032192,
        
        STREAM = 4194304,
        
        STORAGEANCESTOR = 8388608,
        
        VALIDATE = 16777216,
        
        REMOVABLE = 33554432,
        
        COMPRESSED = 67108864,
        
        BROWSABLE = 134217728,
        
        FILESYSANCESTOR = 268435456,
        
        FOLDER = 536870912,
        
        FILESYSTEM = 1073741824,
        
        HASSUBFOLDER = 2147483648,
        
        /// <summary>
        /// Shares HASSUBFOLDER's bit, so both names test the same flag.
        /// </summary>
        CONTENTSMASK = 2147483648,
        
        /// <summary>
        /// Combines STORAGE, LINK, READONLY, STREAM, STORAGEANCESTOR, FILESYSANCESTOR, FOLDER and
        /// FILESYSTEM, which sum to 1891958792.
        /// </summary>
        STORAGECAPMASK = 1891958792,
    }
}
