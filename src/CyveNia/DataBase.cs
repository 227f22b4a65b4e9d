/*
 * Compacts the Access file the program runs on. CompactMainDb closes the shared connection and has
 * CompactDataBase write a compacted copy to a temp file through the DAO engine over COM. On
 * success it rotates the files, so the old database becomes the backup and the copy takes its
 * name. Its finally block reopens the connection whether compaction succeeds or fails.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace CyveNia
{
    internal class DataBase
    {
        /// <summary>
        //----------------------------------------------
        /// 压缩一个数据库
        /// </summary>
        //----------------------------------------------
        /// <param name=" srcFile">数据库文件名</param>
        /// <param name="dstFile">数据库文件名</param>
        /// <returns>错误信息,压缩成功时为空</returns>
        public static string CompactDataBase(string srcFile, string dstFile, string PassWord)
        {
            // An empty string means success, and the caller checks for "" rather than for null.
            string errInfo="";
            try
            {
                // CompactDatabase takes its arguments by position, and slots not filled here are
                // passed as null.
                object[] obj = new object[5];//存放参数
                obj[0] = srcFile;
                obj[1] = dstFile;
                obj[4] = ";pwd=YOUR_DB_PASSWORD";
                //创建DBEngine实例
                object dbe = Activator.CreateInstance(Type.GetTypeFromProgID("DAO.DBEngine.36"));
                // 调用DBEngine对象的CompactDatabase方法执行压缩数据库的操作
                dbe.GetType().InvokeMember("CompactDatabase", System.Reflection.BindingFlags.InvokeMethod, null, dbe, obj);
            }
            catch (Exception err)
            { errInfo = err.Message; }
            return errInfo;
        }
        // 压缩当前正在使用的数据库
        public static void CompactMainDb()
        {          
            // The file must not be held open while it is compacted and renamed.
            kqInit.CloseConn();
            try
            {
                string bakFile = kqInit.DataPath + "bak.mdb";
                string oldFile = kqInit.DataPath + "kq.mdb";
                string tmpNewFile = kqInit.DataPath + "temp.mdb";
                if ( File.Exists(tmpNewFile) )                
                    File.Delete(tmpNewFile);
                string errInfo = CompactDataBase(oldFile, tmpNewFile, "");
                if (errInfo=="")
                {
                        // File.Move throws when the target exists, so the old backup is removed
                        // first. File.Delete does not throw when the file is absent, so a first
                        // run with no backup still goes through.
                        File.Delete(bakFile);
                        File.Move(oldFile, bakFile);
                        File.Move(tmpNewFile, oldFile);
                        MessageBox.Show("数据库压缩完毕！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    MessageBox.Show("出现错误，未能压缩成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information); 
                }
            }
            catch (Exception err)
            {     
                MessageBox.Show("压缩时出现错误：" + err.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally 
            {
                kqInit.OpenConn();    
            }

        }        
    }
}
