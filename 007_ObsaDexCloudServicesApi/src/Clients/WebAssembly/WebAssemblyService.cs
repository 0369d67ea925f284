using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ObsaDex.CloudServices.Api.Apis.WebAssembly;

namespace ObsaDex.CloudServices.Api.Clients.WebAssembly
{
	public enum ETagOption
	{
		/// <summary>
		/// Will call UpdateAsync if eTag is the same.
		/// </summary>
		RejectIfChanged,

		/// <summary>
		/// Will call UpdateAsync regardless of eTag.
		/// </summary>
		AlwaysUpdate
	}
		
	public interface IFetchedProject
	{
		string ProjectId { get; }
		string ProjectName { get; set; }
		string ProjectOwner { get; set; }
		string ProjectFileId { get; }
		DateTime DateCreated { get; }
		DateTime DateModified { get; }
		string ProjectUri { get; }
		object ProjectFileData { get; set; }
		string Thumbnail { get; }
		string OutputId { get; }
		string ServerUrl { get; }
		PublishState PublishState { get; }

		/// <summary>
		/// Performs an update to the backend with the new project information.
		/// </summary>
		/// <param name="etagOption">Determines behavior when eTag is changed</param>
		Task UpdateAsync(ETagOption etagOption);

		/// <summary>
		/// Sets the title of the project that in this object.
		/// </summary>
		/// <param name="newTitle">The new title for this object's project.</param>
		Task SetTitleAsync(string newTitle);

		/// <summary>
		/// Removes the project from the backend.
		/// </summary>
		Task DeleteAsync();

		/// <summary>
		/// Updates this object with the latest project information from the backend.
		/// </summary>
		Task RefreshAsync();
		
		/// <summary>
		/// Creats a new project with the same file data as this one, but it will have a new id.
		/// </summary>
		/// <returns>A project that can be created that has the same file data but a new id.</returns>
		INewProject Duplicate(string transferServerUrl);
	}
		
	public interface INewProject
	{
		ProjectCreationParameters ProjectCreationParameters { get; set; }
		Task<IFetchedProject> CreateAsync();
	}

	public interface IProjectFactory
	{
		INewProject New();
			
		IUnfetchedProject Existing(string projectId);

		Task<IEnumerable<IUnfetchedProject>> QueryAsync(string projectOdataQuery);
	}
		
	public interface IUnfetchedProject
	{
		string ProjectId { get; }
		string ProjectName { get; set; }
		string ProjectOwner { get; set; }
		object ProjectFileData { get; set; }

		/// <summary>
		/// Performs an update to the backend with the new project information.
		/// </summary>
		Task ForceUpdateAsync();

		/// <summary>
		/// Removes the project from the backend.
		/// </summary>
		Task DeleteAsync();

		/// <summary>
		/// Updates this project with the latest information from the backend.
		/// </summary>
		/// <returns>An IFetchedProject, which is updated with the latest project information from the backend</returns>
		Task<IFetchedProject> FetchAsync();

		/// <summary>
		/// Sets the title of the project that in this object.
		/// </summary>
		/// <param name="newTitle">The new title for this object's project.</param>
		Task SetTitleAsync(string newTitle);
	}
}
