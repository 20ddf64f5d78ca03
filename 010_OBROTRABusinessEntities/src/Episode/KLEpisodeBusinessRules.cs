/*
 * Business rules for episodes: saving the episode record, syncing its patient and responsible
 * links, and loading its fields and linked entities from data readers. Save, AssociateEntities and
 * both loaders all key on IDKLEpisode, so the episode must have its id before linking or loading.
 * AssociateEntities splits associatedEntity by role and by the sign of iIDEntity, then issues four
 * data-access calls.
 */
using System;
using System.Data;
using OBROTRA.BusinessEntities.Entidades;
using OBROTRA.BusinessObjects.Episode;
using OBROTRA.DataAccess.Episode;
using OBROTRA.Util;
using OBROTRA.Util.Enums;
using System.Linq;
using System.Collections.Generic;
namespace OBROTRA.BusinessEntities.Episode
{
    public class KLEpisodeBusinessRules : BaseBusinessRules
    {
        /// <summary>
        /// Save.
        /// </summary>
        /// <param name="kLEpisode">KLEpisode object.</param>
        /// <param name="idUser">IDUser.</param>
        /// <returns></returns>
        public static KLEpisode Save(KLEpisode kLEpisode,int idUser)
        {
            // The result is cast back to KLEpisode, so the data layer must return a KLEpisode
            // instance or the cast throws InvalidCastException.
            return (KLEpisode)KLEpisodeDataAccess.Save((objKLEpisode)kLEpisode,idUser);
        }

        /// <summary>
        /// Associate Entities(Patient and Responsible).
        /// </summary>
        /// <param name="kLEpisode">KLEpisode.</param>
        /// <param name="idUser">IDUser.</param>
        public static void AssociateEntities(KLEpisode kLEpisode, int idUser)
        {
            // Entities with a positive iIDEntity are grouped by role. An entity holding both roles
            // lands in both lists.
            var listPatientNotInDB = kLEpisode.associatedEntity.FindAll(e => e.Roles.Contains(EnumEntidadeTipoContencioso.paciente) && e.iIDEntity > 0);
            var listResponsibleNotInDB = kLEpisode.associatedEntity.FindAll(e => e.Roles.Contains(EnumEntidadeTipoContencioso.responsável) && e.iIDEntity > 0);
            // Entities whose iIDEntity is zero or below are collected here and later passed by
            // sName rather than by id.
            var listPatientInDB = kLEpisode.associatedEntity.FindAll(e => e.Roles.Contains(EnumEntidadeTipoContencioso.paciente) && e.iIDEntity <= 0);
            var listResponsibleInDB = kLEpisode.associatedEntity.FindAll(e => e.Roles.Contains(EnumEntidadeTipoContencioso.responsável) && e.iIDEntity <= 0);

            // Positive ids feed the Remove calls, and names feed the AddNew calls. Example: a
            // patient with id 7 and a patient named X with id -1 give [7] for RemoveEntityPatient
            // and ["X"] for AddNewEntityPatient.
            List<int> patientNotInDBIDToRemove = listPatientNotInDB.ConvertAll(e => e.iIDEntity);
            List<int> responsibleNotInDBIDToRemove = listResponsibleNotInDB.ConvertAll(e => e.iIDEntity);
            List<string> patientInDBToAdd = listPatientInDB.ConvertAll(e => e.sName);
            List<string> responsibleInDBToAdd = listResponsibleInDB.ConvertAll(e => e.sName);

            // Each list becomes a range through DBUtils.BuildInclauseRange. All four calls run as
            // separate calls, removals before additions, even when a list is empty.
            KLEpisodeDataAccess.RemoveEntityPatient(kLEpisode.IDKLEpisode, DBUtils.BuildInclauseRange(patientNotInDBIDToRemove), idUser);
            KLEpisodeDataAccess.RemoveEntityResponsible(kLEpisode.IDKLEpisode, DBUtils.BuildInclauseRange(responsibleNotInDBIDToRemove), idUser);
            KLEpisodeDataAccess.AddNewEntityPatient(kLEpisode.IDKLEpisode, DBUtils.BuildInclauseRange(patientInDBToAdd), idUser);
            KLEpisodeDataAccess.AddNewEntityResponsible(kLEpisode.IDKLEpisode, DBUtils.BuildInclauseRange(responsibleInDBToAdd), idUser);
        }

        /// <summary>
        /// Load KLEpisode Entities.
        /// </summary>
        /// <param name="kLEpisode">KLEpisode.</param>
        public static void LoadKLEpisodeEntities(KLEpisode kLEpisode)
        {
            Entity entity;
            // Rows are appended without clearing associatedEntity, so calling this twice on one
            // episode duplicates entries. Each row yields a new Entity with the single role read
            // from IDEntityRole.
            using (IDataReader dr = KLEpisodeDataAccess.GetEntitiesByIDKLEpisode(kLEpisode.IDKLEpisode))
                while (dr.Read())
                {
                    entity = new Entity();
                    entity.iIDEntity = GetDRInt32(dr, "IDEntity");
                    entity.sName = GetDRString(dr, "Name");
                    entity.sIdentificationNumber = GetDRString(dr, "IdentificationNumber");
                    entity.AddRole((EnumEntidadeTipoContencioso)GetDRInt32(dr, "IDEntityRole"));    //EnumEntidadeTipoContencioso

                    string tempSnsNumber = GetDRString(dr, "SnsNumber");
                    // The SNS number is copied only when it is non-empty and the row carries the
                    // patient role.
                    if (tempSnsNumber != null && !tempSnsNumber.Equals(string.Empty) && entity.Roles.Contains(EnumEntidadeTipoContencioso.paciente))
                    {
                        entity.attributePatient.sSNSNumber = tempSnsNumber;
                    }   

                    kLEpisode.associatedEntity.Add(entity);
                }
        }
        /// <summary>
        /// Load KLEpisode properties.
        /// </summary>
        /// <param name="kLEpisode">KLEpisode</param>
        public static void LoadKLEpisode(KLEpisode kLEpisode)
        {
            // Each row overwrites the same five properties, so with several rows the last one
            // wins. With no rows the object keeps its prior values.
            using (IDataReader dr = KLEpisodeDataAccess.GetKLEpisode(kLEpisode.IDKLEpisode))
                while (dr.Read())
                {
                    kLEpisode.CreatedByUser = GetDRInt32(dr, "CreatedByUser");
                    kLEpisode.CreateDate = GetDRDate(dr, "CreateDate");
                    kLEpisode.StartDate = GetDRDate(dr, "StartDate");
                    kLEpisode.EndDate = GetDRDate(dr, "EndDate");
                    kLEpisode.Reason = GetDRString(dr, "Reason");
                }
        }

        /// <summary>
        /// Getting Reason for Episode
        /// </summary>
        /// <returns></returns>
        public static DataSet GetAllEpisodeReason()
        {
            return KLEpisodeDataAccess.GetAllEpisodeReason();
        }

    }
}
