using System.Collections.Generic;
using System.Threading.Tasks;

namespace ObsaDex.CloudServices.Api.Apis.WebAssembly
{
	public interface IWebAssemblyApi
	{
		/// <summary>
		/// Gets project with given id.
		/// </summary>
		/// <param name="identifier">Requested project's identifier</param>
		/// <returns>Requested project if it exists or an empty project if it does not.</returns>        
		Task<ProjectResponse> GetProjectAsync(string identifier);

		/// <summary>
        /// Gets all projects owned by the sender.
        /// </summary>
        /// <returns>All projects owned by the sender.</returns>
		Task<IEnumerable<ProjectResponse>> GetProjectsAsync();
			
		/// <summary>
		/// Gets all projects matching the odata query string for the sender.
		/// </summary>
		/// <param name="odataParameters">OData query string and optional parameters.</param>
		/// <returns>All projects owned by the sender and matching the odata query.</returns>
		Task<IEnumerable<ProjectResponse>> GetProjectsAsync(string odataParameters);
			
		/// <summary>
		/// Creates a new project.
		/// </summary>
		/// <param name="projectCreationParameters">Creation parameters containing the new project's identifier, project file service identifier, and output service identifier.</param>
		/// <returns>The newly created project.</returns>
		Task<ProjectResponse> CreateProjectAsync(ProjectCreationParameters projectCreationParameters);

		/// <summary>
		/// Updates the given project's information and sets the sender as the owner.
		/// Note: In the event that another user modifies a project's data, the data stored 
		/// in the presentation technologies service will be overwritten with the sender's 
		/// data when this method is used.
		/// </summary>
		/// <param name="identifier">Project's identifier to update.</param>
		/// <param name="projectUpdateParameter">The information that the project will be updated with.</param>
		/// <returns>The project with it's new information.</returns>
		Task<ProjectResponse> UpdateProjectAsync(string identifier, ProjectUpdateRequest projectUpdateParameter);
			
		/// <summary>
		/// Updates the given project's information if that project has not been already changed by methods other
		/// than this one.
		/// </summary>
		/// <param name="identifier">Project's identifier to update.</param>
		/// <param name="eTag">ETag of the project, to compare against the service's copy of the project.</param>
		/// <param name="projectUpdateParameter">The informaiton that the project will be updated with.</param>
		/// <returns>The project with its new information, if the project has been updated.</returns>
		Task<ProjectResponse> UpdateProjectAsync(string identifier, string eTag, ProjectUpdateRequest projectUpdateParameter);

		/// <summary>
		/// Deletes the project with the given identifier.
		/// </summary>
		/// <param name="identifier">Project's identifier to delete.</param>
		Task DeleteProjectAsync(string identifier);

		/// <summary>
		/// Sets the title of the specified project
		/// </summary>
		/// <param name="identifier">Project's identifier to update.</param>
		/// <param name="newTitle">The new title of the project</param>
		/// <returns>The project with its new information</returns>
		Task<ProjectResponse> SetTitleAsync(string identifier, string newTitle);
	}	
}
