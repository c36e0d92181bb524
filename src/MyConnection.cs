/*
 * Builds a MySQL connection to the QinLiao database on port 3306 at the host named by
 * ConnIp.IpAddress.
 */
using MySql.Data.MySqlClient;
using System;

namespace Lib
{
    public class MyConnection
    {
        public static MySqlConnection getConnection( )
        {
            MySqlConnection conn = null;
            try
            {            
               String constr = "server='"+ConnIp.IpAddress+"'; port=3306;user=root;password=YOUR_PASSWORD;database=QinLiao;";
                conn = new MySqlConnection(constr);

            }
            catch (Exception e)      
            {
                System.Windows.Forms.MessageBox.Show(e.Message);
            }
            // The connection is returned unopened; if construction throws, the error is shown in a
            // message box and null is returned.
            return conn;
        }
    }
}
