/*
 * Static rules for user profiles that mostly forward to ProfileDataAccess. GetProfileByID is the
 * one method that builds an objProfile from a reader.
 */
using System.Collections.Generic;
using System.Text;
using OBROTRA.DataAccess.Profile;
using System.Data;
using OBROTRA.BusinessObjects.User;

namespace OBROTRA.BusinessEntities.Profile
{
    public class ProfileBusinessRules : BaseBusinessRules
    {
        public static DataSet GetAllUserProfiles()
        {
            return ProfileDataAccess.GetAllUserProfiles();
        }

        public static void UpdateProfile(objProfile myProfile, int iIDUser)
        {
            ProfileDataAccess.UpdateProfile(myProfile, iIDUser);
        }

        public static void InsertProfile(objProfile myProfile, int iIDUser)
        {
            ProfileDataAccess.InsertProfile(myProfile, iIDUser);
        }

        /// <summary>
        /// Sets iIDProfile before reading, so the result carries the requested id even when no row
        /// exists. sName and sNotes change only for non-NULL columns, and with several rows the
        /// last row's values win. IDSetup is read through the inherited GetDRInt32 helper rather
        /// than the inline NULL check used for the other two columns.
        /// </summary>
        public static objProfile GetProfileByID(int iIDProfile)
        {
            objProfile myProfile = new objProfile();
            myProfile.iIDProfile = iIDProfile;

            using (IDataReader dr = ProfileDataAccess.GetProfileByID(iIDProfile))
            {
                while (dr.Read())
                {
                    if (!dr.IsDBNull(dr.GetOrdinal("Profile")))
                    {
                        myProfile.sName = dr.GetString(dr.GetOrdinal("Profile"));
                    }

                    if (!dr.IsDBNull(dr.GetOrdinal("Notes")))
                    {
                        myProfile.sNotes = dr.GetString(dr.GetOrdinal("Notes"));
                    }

                    myProfile.IDProfileSetup = GetDRInt32(dr, "IDSetup");
                }
            }

            return myProfile;
        }

        /// <summary>
        /// The nullable id is handed on as is, null included.
        /// </summary>
        public static void DeleteProfileByID(int? iIDProfile)
        {
            ProfileDataAccess.DeleteProfile(iIDProfile);
        }

        public static DataSet GetAllProfileCivilStatusType()
        {
            return ProfileDataAccess.GetAllProfileCivilStatusType();
        }

        public static DataSet GetAllProfileSystemOfPropertyType()
        {
            return ProfileDataAccess.GetAllProfileSystemOfPropertyType();
        }

        public static List<UserProfile> GetProfilesByUser(int idUser)
        {
            return ProfileDataAccess.GetProfilesByUser(idUser);
        }
    }
}
