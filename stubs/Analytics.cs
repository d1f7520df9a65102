// Stand-in for Stan's Assets Google Analytics: the scripts name its namespace and call nothing in it.
namespace SA.Analytics.Google { }
