/*
 * Stores the signed-in user's profile as JSON in a file, through the IFileManager service from
 * DependencyService. getSession returns null when the file is missing. When the content fails to
 * parse, it calls deleteSession, which clears the session and three other stored files, and then
 * returns null. saveSession writes the serialized profile under the same file name that getSession
 * reads.
 */
using System;

using Newtonsoft.Json;
using Xamarin.Forms;

namespace GardeRel {
    public static class Storage {
        public static Perfil_Usuario getSession() {
            if (DependencyService.Get<IFileManager>(DependencyFetchTarget.GlobalInstance).exist(gb.sessionFileName, "")) {

                var content = DependencyService.Get<IFileManager>(DependencyFetchTarget.GlobalInstance).LoadText(gb.sessionFileName);
                try {
                    var obj = JsonConvert.DeserializeObject<Perfil_Usuario>(content);

                    return obj;
                } catch (Exception) {
                    // A session that cannot be read leads to a full logout, so the stale player
                    // id, accounts data and receipts files are removed as well.
                    deleteSession();
                    return null;
                }

            } else {
                return null;
            }
        }
        public static void saveSession(Perfil_Usuario session) {
            string jsonString = JsonConvert.SerializeObject(session);
            DependencyService.Get<IFileManager>(DependencyFetchTarget.GlobalInstance).SaveText(gb.sessionFileName, jsonString, true);
        }
        public static void deleteSession() {
            DependencyService.Get<IFileManager>(DependencyFetchTarget.GlobalInstance).delete(gb.sessionFileName, "");
            DependencyService.Get<IFileManager>(DependencyFetchTarget.GlobalInstance).delete(gb.storedPlayeridFileName, "");
            DependencyService.Get<IFileManager>(DependencyFetchTarget.GlobalInstance).delete(gb.accountsDataFileName, "");
            DependencyService.Get<IFileManager>(DependencyFetchTarget.GlobalInstance).delete(gb.storedReceiptsFileName, "");
        }

        /// <summary>
        /// Only ID is set here; every other profile field is null.
        /// </summary>
        public static Perfil_Usuario demoSession = new Perfil_Usuario { ID = "123456" };

    }

}
