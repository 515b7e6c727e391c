// A replacement for the .NET Migemo wrapper (KaoriYa.Migemo), handing the work to C/Migemo:
// a Migemo object of the native library, whose creation fails where libmigemo is missing.
namespace KaoriYa.Migemo.Natives
{
    using System;

    /// <summary>
    /// ネイティブのMigemo(C/Migemo)のオブジェクト.
    /// </summary>
    public class CppMigemo : IDisposable
    {
        /// <summary>
        /// Migemoオブジェクトのハンドル.
        /// </summary>
        private IntPtr handle;

        /// <summary>
        /// コンストラクタ(ライブラリがなければ例外).
        /// </summary>
        public CppMigemo()
        {
            this.handle = LibMigemo.migemo_open(null);
            if (this.handle == IntPtr.Zero)
            {
                throw new InvalidOperationException("migemo_open failed");
            }
        }

        /// <summary>
        /// Migemoオブジェクトを破棄する.
        /// </summary>
        public void Dispose()
        {
            if (this.handle != IntPtr.Zero)
            {
                LibMigemo.migemo_close(this.handle);
                this.handle = IntPtr.Zero;
            }
        }
    }
}
