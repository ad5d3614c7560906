<%@ Application Inherits="CarCare.Global" %>
