using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.ComponentModel.DataAnnotations;
using System.Threading.Tasks;
using Microsoft.Win32;
using System.Windows.Automation;
using System.Runtime.InteropServices.ComTypes;

using System.Collections;

namespace MigemizeWindows {
    /// <summary>エクスプローラで表示しているファイルの情報を取得するクラス</summary>
    class ExplorerFiles : IEnumerable<string>, IDisposable {
        List<string> _list = new List<string>();
        IFolderView _folderView;

        #region Enumerator
        public IEnumerator<string> GetEnumerator(){
            return new MyEnumerator(this._list);
        }
        IEnumerator IEnumerable.GetEnumerator(){
            return this.GetEnumerator();
        }

        class MyEnumerator: IEnumerator<string>{
            List<string> _list;
            int _position = -1;
            public MyEnumerator(List<string> list) {
                this._list = list;
            }

            public bool MoveNext() {
                _position++;
                return (_position < this._list.Count);
            }

            public void Reset() {
                _position = -1;
            }

            public string Current {
                get {
                    return this._list[this._position];
                }
            }

            object IEnumerator.Current {
                get{
                    return this._list[this._position];
                }
            }

            public void Dispose() {
            }
        }
        #endregion

        public string this[int index] {
            get {
                return this._list[index];
            }
        }
        
        /// <summary>エクスプローラの表示情報を取得する</summary>
        /// <remarks>
        ///  代入に使うクラスが非メインルーチンからアクセスできないので、
        ///  メインルーチンが呼ばれる別スレッドを駆動してから、アクセスする
        /// </remarks>
        public bool TryGetFolderInfo(){
            Guid IID_IFolderView = typeof(IFolderView).GUID;
            Guid IID_IShellItemArray = typeof(IShellItemArray).GUID;

            Task.Factory.StartNew(() => {
                var myShellWindows = (SHDocVw.ShellWindows)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("9BA05972-F6A8-11CF-A442-00A0C90A8F39")));    // SHellWindows
                for (int i = 0; i < myShellWindows.Count; i++) {
                    var sw = myShellWindows.Item(i) as SHDocVw.IWebBrowserApp;
                    if (Target.MainWindowHandle != new System.IntPtr(sw.HWND)) {
                        continue;
                    }

                    IFolderView folderView;
                    (sw as IServiceProvider).QueryService(ref IID_IFolderView, ref IID_IFolderView, out folderView);

                    object items;
                    try {
                        folderView.Items(SVGIO.SVGIO_ALLVIEW, ref IID_IShellItemArray, out items);
                    }
                    catch (System.Exception) {
                        // Cannot get the items from IFolderView, maybe 'Favorites'
                        return;
                    }
                    var shellItems = items as IShellItemArray;
                    uint count;
                    shellItems.GetCount(out count);
                    int focusedIndex = 0;
                    folderView.GetFocusedItem(out focusedIndex);
                    var backUpList = new List<string>();
                    for (uint j = 0; j < count; j++) {
                        IShellItem item;
                        shellItems.GetItemAt(j, out item);
                        var pDisplayName = item.GetDisplayName(SIGDN.NORMALDISPLAY);
                        var displayName = System.Runtime.InteropServices.Marshal.PtrToStringUni(pDisplayName);

                        if (j < count - focusedIndex) {
                            backUpList.Add(displayName);
                        }
                        else {
                            this._list.Add(displayName);
                        }

                        System.Runtime.InteropServices.Marshal.FreeCoTaskMem(pDisplayName);
                        Marshal.ReleaseComObject(item);
                    }

                    this._list.AddRange(backUpList);
                    this._folderView = folderView;
                    Marshal.ReleaseComObject(shellItems);
                    break;
                }
            }).Wait();
            return true;
        }

        public bool SelectItem(int index){
            Task.Factory.StartNew(() => {
                this._folderView.SelectItem(index, SVSIF.SVSI_SELECT | SVSIF.SVSI_DESELECTOTHERS | SVSIF.SVSI_ENSUREVISIBLE | SVSIF.SVSI_FOCUSED);
            }).Wait();
            return true;
        }

        #region IDisposable
        public void Dispose() {
            Task.Factory.StartNew(() => {
                Marshal.ReleaseComObject(this._folderView);
            });
            GC.Collect();
        }
        #endregion
    }
}
